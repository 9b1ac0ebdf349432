/*
 * Wraps a native renderer for a WPF asset viewer and drives its asynchronous setup and its
 * material previews. The constructor creates and initializes the native device. Initializer then
 * runs on the thread pool: it queries asset metadata, loads the tagged GenericSimprop assets and
 * every shader pipeline, and hands them to the renderer. Finally, on the UI thread, it attaches a
 * D3DImage and hooks input and the per-frame Render. PreviewMaterialVariationAsync uses
 * MaterialVariationLoader to walk a chain of base variations and load their dependencies.
 * Property-change events are queued on the WPF dispatcher, and Dispose unhooks events before
 * destroying the native renderer.
 */
using System;
using System.Threading.Tasks;

namespace AlneRa
{
   public unsafe partial class Renderer : System.ComponentModel.INotifyPropertyChanged, IDisposable
   {
       /// <summary>
       /// A device failure throws synchronously from the constructor, and an InputDataFormatDB
       /// failure throws synchronously from Initializer.Initialize, so callers can see an exception
       /// here as well as a faulted task.
       /// </summary>
       public static Task<Renderer> CreateAsync(IntPtr hwnd)
       {
           Renderer renderer = new Renderer(hwnd);
           // FinishedCreating rethrows a failure during initialization, so the returned task faults
           // and the caller receives no half set-up renderer.
           return Initializer.Initialize(renderer).ContinueWith<Renderer>(renderer.FinishedCreating);
       }

       /// <summary>
       /// The native device is initialized without a window handle; the Image receives a D3DImage
       /// as its Source only once initialization has finished.
       /// </summary>
       public static Task<Renderer> CreateAsync(System.Windows.Controls.Image container)
       {
           Renderer renderer = new Renderer(container);
           return Initializer.Initialize(renderer).ContinueWith<Renderer>(renderer.FinishedCreating);
       }

       public AlneRa.CameraMode CameraMode
       {
           get
           {
               // The cast between the managed and native camera mode enums relies on both using
               // the same numeric values.
               return (AlneRa.CameraMode)m_pNativeRenderer->GetCamera()->GetMode();
           }

           set
           {
               m_pNativeRenderer->GetCamera()->SetMode((global::Camera.Mode)value);
           }
       }

       public System.Collections.Generic.IEnumerable<ShaderVariant> ValidShaderVariants
       {
           get
           {
               // Enum.GetValues returns a new array holding every value declared in ShaderVariant
               // on each read.
               return (ShaderVariant[])Enum.GetValues(typeof(ShaderVariant));
           }
       }

       public ShaderVariant ActiveShaderVariant
       {
           get
           {
               return m_pNativeRenderer->GetActiveShaderVariant();
           }

           set
           {
               m_pNativeRenderer->SetActiveShaderVariant(value);
           }
       }

       public System.Collections.Generic.IEnumerable<object> PreviewObjects
       {
           get
           {
               // Always holds exactly one element, which is null while no preview is loaded.
               return new object[] { m_previewObject };
           }
       }

       public bool IsPreviewLoaded
       {
           get
           {
               return m_previewObject != null;
           }
       }

       public bool IsPreviewLoading
       {
           get
           {
               return m_isPreviewLoading;
           }

           // The field changes at once, but the change event is queued on the UI dispatcher.
           // Listeners are therefore notified on the UI thread even when a loader continuation
           // sets the flag from a pool thread, and a read can see the new value before the event
           // arrives.
           private set
           {
               m_isPreviewLoading = value;
               System.Windows.Application.Current.Dispatcher.InvokeAsync(
                  new Action(NotifyPreviewLoadingChanged)
               );
           }
       }

       public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

       public Task PreviewMaterialAsync(MaterialAsset asset)
       {
           SetPreviewObject(null);
           m_pNativeRenderer->ClearPreview();

           Task<bool> task = Task.FromResult(false);
           m_previewLoadingTask = task;
           IsPreviewLoading = false;
           return task;
       }

       /// <summary>
       /// Clears the old preview, marks loading, and starts the loader chain. HandlePreviewLoaded
       /// runs after the chain, clears the flag and rethrows a failure, so the returned task faults
       /// when loading fails.
       /// </summary>
       public Task PreviewMaterialVariationAsync(Guid assetId)
       {
           SetPreviewObject(null);
           m_pNativeRenderer->ClearPreview();

           IsPreviewLoading = true;
           Task task = MaterialVariationLoader.Load(this, assetId).ContinueWith(HandlePreviewLoaded);
           m_previewLoadingTask = task;
           return task;
       }

       /// <summary>
       /// The handler is copied to a local so a concurrent unsubscribe cannot null it between the
       /// check and the call; the sender is passed through unchanged.
       /// </summary>
       protected virtual void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
       {
           System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
           if (handler != null)
           {
               handler(sender, e);
           }
       }

       private Renderer(IntPtr hwnd)
       {
           m_isPreviewLoading = false;

           m_pNativeRenderer = NativeRenderer.Create();
           // A negative result means failure. The native object is destroyed and the pointer
           // nulled before throwing, because a constructor that throws hands back no object on
           // which Dispose could be called.
           if (m_pNativeRenderer->Initialize((HWND__*)hwnd.ToPointer()) < 0)
           {
               if (m_pNativeRenderer != null)
               {
                   NativeRenderer.Destroy(m_pNativeRenderer);
               }
               m_pNativeRenderer = null;
               throw new Exception("Failed to initialize device");
           }
       }

       private Renderer(System.Windows.Controls.Image container)
       {
           m_isPreviewLoading = false;
           m_container = container;

           m_pNativeRenderer = NativeRenderer.Create();
           if (m_pNativeRenderer->Initialize(null) < 0)
           {
               if (m_pNativeRenderer != null)
               {
                   NativeRenderer.Destroy(m_pNativeRenderer);
               }
               m_pNativeRenderer = null;
               throw new Exception("Failed to initialize device");
           }
       }

       /// <summary>
       /// Events are unhooked and the image detached first, so neither a Render callback nor WPF
       /// touches the native renderer after it is destroyed. Nulling the pointer makes a repeated
       /// call skip the Destroy.
       /// </summary>
       private void ReleaseNativeRenderer()
       {
           DestroyD3DImageAndUnregisterForEvents();
           InputDataFormatDB.ReleaseInstance();

           if (m_pNativeRenderer != null)
           {
               NativeRenderer.Destroy(m_pNativeRenderer);
           }
           m_pNativeRenderer = null;
       }

       private Task Initialize()
       {
           return Initializer.Initialize(this);
       }

       /// <summary>
       /// Rethrowing inside a continuation faults that continuation, so the caller's task carries
       /// an AggregateException that wraps this AggregateException.
       /// </summary>
       private Renderer FinishedCreating(Task task)
       {
           if (task.IsFaulted)
           {
               throw task.Exception;
           }

           return this;
       }

       /// <summary>
       /// Creates WPF objects, so it must run on the UI thread, which is why Finish calls it
       /// through Dispatcher.Invoke. Focusable lets the Image receive key events. Without a
       /// container, only the per-frame Render hook is added.
       /// </summary>
       private void CreateD3DImageAndRegisterForEvents()
       {
           if (m_container != null)
           {
               m_d3dImage = new System.Windows.Interop.D3DImage();
               m_container.Source = m_d3dImage;
               m_container.Focusable = true;

               m_container.KeyDown += OnKeyEvent;
               m_container.KeyUp += OnKeyEvent;
               m_container.MouseMove += OnMouseMove;
               m_container.MouseWheel += OnMouseWheel;
           }

           System.Windows.Media.CompositionTarget.Rendering += Render;
       }

       /// <summary>
       /// Each unsubscription mirrors a subscription in CreateD3DImageAndRegisterForEvents.
       /// </summary>
       private void DestroyD3DImageAndUnregisterForEvents()
       {
           System.Windows.Media.CompositionTarget.Rendering -= Render;

           if (m_container != null)
           {
               m_container.KeyDown -= OnKeyEvent;
               m_container.KeyUp -= OnKeyEvent;
               m_container.MouseMove -= OnMouseMove;
               m_container.MouseWheel -= OnMouseWheel;
               m_container.Source = null;

               // The back buffer is detached under Lock and Unlock so WPF stops referencing the
               // native surface before the device goes away. There is no image before
               // initialization finished, nor after an earlier disposal.
               if (m_d3dImage != null)
               {
                   m_d3dImage.Lock();
                   m_d3dImage.SetBackBuffer(System.Windows.Interop.D3DResourceType.IDirect3DSurface9, IntPtr.Zero);
                   m_d3dImage.Unlock();
               }
               m_d3dImage = null;
           }
       }

       /// <summary>
       /// The flag is cleared before the fault check, so it resets whether loading succeeded or
       /// failed.
       /// </summary>
       private void HandlePreviewLoaded(Task task)
       {
           IsPreviewLoading = false;

           if (task.IsFaulted)
           {
               throw task.Exception;
           }
       }

       /// <summary>
       /// IsPreviewLoaded is derived from the preview object, so both changes are raised together.
       /// </summary>
       private void NotifyPreviewObjectChanged()
       {
           OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PreviewObjects"));
           OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsPreviewLoaded"));
       }

       private void NotifyPreviewLoadingChanged()
       {
           OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsPreviewLoading"));
       }

       /// <summary>
       /// The field is set immediately, while the notification is queued on the UI thread.
       /// </summary>
       private void SetPreviewObject(object previewObject)
       {
           m_previewObject = previewObject;
           System.Windows.Application.Current.Dispatcher.InvokeAsync(
              new Action(NotifyPreviewObjectChanged)
           );
       }

       /// <summary>
       /// Marking the event handled stops routed key events from going past the Image; key presses
       /// are not otherwise used.
       /// </summary>
       private void OnKeyEvent(object sender, System.Windows.Input.KeyEventArgs e)
       {
           e.Handled = true;
       }

       private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
       {
           // Only the wheel delta is forwarded, with zero movement; one standard WPF wheel notch
           // gives a Delta of 120 or -120.
           m_pNativeRenderer->GetCamera()->HandleMouseInput(0.0f, 0.0f, e.Delta);
           e.Handled = true;
       }

       /// <summary>
       /// With disposing false nothing is released; the native renderer is freed only through an
       /// explicit Dispose.
       /// </summary>
       protected virtual void Dispose(bool disposing)
       {
           if (disposing)
           {
               ReleaseNativeRenderer();
           }
       }

       public void Dispose()
       {
           Dispose(true);
           GC.SuppressFinalize(this);
       }

       private Task m_initializeTask;

       private bool m_isPreviewLoading;
       private Task m_previewLoadingTask;
       private object m_previewObject;

       private System.Windows.Controls.Image m_container;
       private System.Windows.Interop.D3DImage m_d3dImage;

       private ValueType m_lastMousePosition;

       private NativeRenderer* m_pNativeRenderer;

       private DateTime m_lastUpdate;

       /// <summary>
       /// Runs three stages in sequence. ContinueWith starts each stage even when the previous one
       /// faulted, so every stage checks IsFaulted and rethrows to pass the failure down to the
       /// returned task.
       /// </summary>
       private class Initializer
       {
           public static Task Initialize(Renderer renderer)
           {
               // Checked synchronously before any task starts. On failure the native renderer is
               // destroyed here, because the caller never receives the renderer to dispose it.
               if (InputDataFormatDB.GetInstance() < 0)
               {
                   NativeRenderer.Destroy(renderer.m_pNativeRenderer);
                   renderer.m_pNativeRenderer = null;
                   throw new Exception("Failed to initialize InputDataFormatDB");
               }

               Initializer initializer = new Initializer(renderer);
               return Task.Factory.StartNew(initializer.GetMetadatas)
                                  .ContinueWith(initializer.LoadAssets)
                                  .ContinueWith(initializer.Finish);
           }

           private Initializer(Renderer renderer)
           {
               this.renderer = renderer;
               
               inputDataFormatTasks = new System.Collections.Generic.List<Task<GenericSimpropAsset>>();
               shaderPipelineTasks = new System.Collections.Generic.List<Task<ShaderPipelineAsset>>();
           }

           /// <summary>
           /// Blocks a pool thread until the AssetLocator instance is available, then runs both
           /// metadata queries in parallel. Task.WaitAll throws if either query fails, which faults
           /// this stage. The results stay in fields for LoadAssets.
           /// </summary>
           private void GetMetadatas()
           {
               var metadataTasks = new System.Collections.Generic.List<Task>();

               var assetLocator = AssetLocator.GetInstanceAsync().Result;

               genericSimPropMetasTask = AssetLocator.GetAssetMetadatasByTypeAsync(Asset.ToGuid(Asset.Type.GenericSimprop));
               metadataTasks.Add(genericSimPropMetasTask);

               shaderPipelineMetasTask = AssetLocator.GetAssetMetadatasByTypeAsync(Asset.ToGuid(Asset.Type.ShaderPipeline));
               metadataTasks.Add(shaderPipelineMetasTask);

               Task.WaitAll(metadataTasks.ToArray());
           }

           private void LoadAssets(Task task)
           {
               if (task.IsFaulted)
               {
                   throw task.Exception;
               }

               var loadTasks = new System.Collections.Generic.List<Task>();

               // Only metadata carrying the exact tag "@GuidRepository" is loaded; string.Equals
               // compares ordinally, so tags {"x", "@GuidRepository"} qualify while
               // {"@guidrepository"} does not. Metadata with null Tags is skipped.
               foreach (var metadata in genericSimPropMetasTask.Result)
               {
                   if (metadata.Tags == null)
                   {
                       continue;
                   }

                   bool hasGuidRepositoryTag = false;
                   foreach (var tag in metadata.Tags)
                   {
                       if (string.Equals(tag, "@GuidRepository"))
                       {
                           hasGuidRepositoryTag = true;
                           break;
                       }
                   }

                   if (!hasGuidRepositoryTag)
                   {
                       continue;
                   }

                   var assetManager = AssetManager.Instance;
                   // Each task goes into the field list, from which Finish reads the result, and
                   // into the local list that this stage waits on.
                   var inputDataFormatTask = AssetManager.GetAssetAsync<GenericSimpropAsset>(metadata.ID);
                   inputDataFormatTasks.Add(inputDataFormatTask);
                   loadTasks.Add(inputDataFormatTask);
               }

               // Every shader pipeline asset is loaded, whatever its tags.
               foreach (var metadata in shaderPipelineMetasTask.Result)
               {
                   var assetManager = AssetManager.Instance;
                   var shaderPipelineTask = AssetManager.GetAssetAsync<ShaderPipelineAsset>(metadata.ID);
                   shaderPipelineTasks.Add(shaderPipelineTask);
                   loadTasks.Add(shaderPipelineTask);
               }

               Task.WaitAll(loadTasks.ToArray());
           }

           /// <summary>
           /// Hands all input data formats to the renderer before any shader pipeline, each list in
           /// the order its metadata was enumerated.
           /// </summary>
           private void Finish(Task task)
           {
               if (task.IsFaulted)
               {
                   throw task.Exception;
               }

               foreach (var inputDataFormatTask in inputDataFormatTasks)
               {
                   renderer.LoadInputDataFormats(inputDataFormatTask.Result);
               }

               foreach (var shaderPipelineTask in shaderPipelineTasks)
               {
                   renderer.LoadShaderPipelineAsset(shaderPipelineTask.Result);
               }

               // Dispatcher.Invoke blocks this pool thread until the UI thread has created the
               // image and hooked the events, and m_lastUpdate is set only after that.
               System.Windows.Application.Current.Dispatcher.Invoke(renderer.CreateD3DImageAndRegisterForEvents);

               renderer.m_lastUpdate = DateTime.Now;
           }

           private Renderer renderer;

           private Task<System.Collections.Generic.IEnumerable<IAssetMetadata>> genericSimPropMetasTask;
           private Task<System.Collections.Generic.IEnumerable<IAssetMetadata>> shaderPipelineMetasTask;

           private System.Collections.Generic.List<Task<GenericSimpropAsset>> inputDataFormatTasks;
           private System.Collections.Generic.List<Task<ShaderPipelineAsset>> shaderPipelineTasks;
       }

       private partial class MaterialVariationLoader
       {
           /// <summary>
           /// Runs the same three-stage pattern as Initializer: first the variation chain, then its
           /// dependencies, then Finish.
           /// </summary>
           public static Task Load(Renderer renderer, Guid assetId)
           {
               MaterialVariationLoader loader = new MaterialVariationLoader(renderer, assetId);
               return Task.Factory.StartNew(loader.LoadMaterialVariationAssets)
                                  .ContinueWith(loader.LoadDependencies)
                                  .ContinueWith(loader.Finish);
           }

           private MaterialVariationLoader(Renderer renderer, Guid assetId)
           {
               this.renderer = renderer;
               materialVariationAssetId = assetId;

               materialVariationAssets = new System.Collections.Generic.Dictionary<Guid, MaterialVariationAsset>();
               materialTasks = new System.Collections.Generic.Dictionary<string, Task<MaterialAsset>>();
           }

           /// <summary>
           /// Walks from the requested variation through each base reference until a base of
           /// Guid.Empty. Each load is awaited, because the next id is known only from the previous
           /// result. For example, A with base B, whose base is empty, loads A and then B.
           /// Dictionary.Add throws on a repeated id, so a chain such as A, B, A faults rather than
           /// looping forever.
           /// </summary>
           private void LoadMaterialVariationAssets()
           {
               var assetId = materialVariationAssetId;
               while (assetId != Guid.Empty)
               {
                   var assetManager = AssetManager.Instance;
                   var loadTask = AssetManager.GetAssetAsync<MaterialVariationAsset>(assetId);
                   loadTask.Wait();
                   materialVariationAssets.Add(assetId, loadTask.Result);

                   assetId = loadTask.Result.BaseMaterialVariationReference.AssetId;
               }
           }

           /// <summary>
           /// Walks the cached chain in the same order. Every variation with a model reference
           /// starts a load and overwrites modelLoadTask, so the field ends up holding the load of
           /// the last such variation in the chain. For material maps the first name seen wins: if
           /// A maps "Body" to M1 and its base B maps "Body" to M2 and "Glass" to M3, materialTasks
           /// holds Body to M1 and Glass to M3.
           /// </summary>
           private void LoadDependencies(Task task)
           {
               if (task.IsFaulted)
               {
                   throw task.Exception;
               }

               var tasks = new System.Collections.Generic.List<Task>();

               var assetId = materialVariationAssetId;
               while (assetId != Guid.Empty)
               {
                   var materialVariation = materialVariationAssets[assetId];

                   if (materialVariation.ModelReference.AssetId != Guid.Empty)
                   {
                       var assetManager = AssetManager.Instance;
                       modelLoadTask = AssetManager.GetAssetAsync<ModelAsset>(materialVariation.ModelReference);
                       tasks.Add(modelLoadTask);
                   }

                   foreach (var materialMap in materialVariation.MaterialMaps)
                   {
                       if (materialTasks.ContainsKey(materialMap.ModelMaterialName))
                       {
                           continue;
                       }

                       var assetManager = AssetManager.Instance;
                       var loadTask = AssetManager.GetAssetAsync<MaterialAsset>(materialMap.MaterialID);
                       materialTasks.Add(materialMap.ModelMaterialName, loadTask);
                       tasks.Add(loadTask);
                   }

                   assetId = materialVariation.BaseMaterialVariationReference.AssetId;
               }

               Task.WaitAll(tasks.ToArray());
           }

           private Renderer renderer;

           private Guid materialVariationAssetId;
           private System.Collections.Generic.Dictionary<Guid, MaterialVariationAsset> materialVariationAssets;

           private Task<ModelAsset> modelLoadTask;
           private System.Collections.Generic.Dictionary<string, Task<MaterialAsset>> materialTasks;
       }
   }
}
