using System;
using System.Threading.Tasks;

namespace AlneRa
{
   /// <summary>
   /// The native camera's modes, in its order.
   /// </summary>
   public enum CameraMode
   {
      Orbit,
      Fly
   }

   public unsafe partial class Renderer
   {
       /// <summary>
       /// Reads the stream to its end before the returned task completes, so the caller may close
       /// it then.
       /// </summary>
       public Task PreviewModelAsync(System.IO.Stream stream)
       {
           return PreviewModelAsync(() =>
           {
               var data = new System.IO.MemoryStream();
               stream.CopyTo(data);
               return data.ToArray();
           });
       }

       public Task PreviewModelAsync(ModelAsset asset)
       {
           return PreviewModelAsync(() => asset.RawData);
       }

       /// <summary>
       /// Clears the current preview, then reads the model's bytes and previews it on a pool thread.
       /// </summary>
       private Task PreviewModelAsync(Func<byte[]> readModel)
       {
           SetPreviewObject(null);
           m_pNativeRenderer->ClearPreview();

           IsPreviewLoading = true;
           Task task = Task.Factory.StartNew(() => SetPreview(ModelObject.Load(readModel()))).ContinueWith(HandlePreviewLoaded);
           m_previewLoadingTask = task;
           return task;
       }

       /// <summary>
       /// The native renderer takes the model over; the preview object shows its LODs and meshes.
       /// </summary>
       private void SetPreview(ModelObject previewObject)
       {
           m_pNativeRenderer->SetPreview(previewObject.m_pModel);
           SetPreviewObject(previewObject);
       }

       /// <summary>
       /// An input data format asset (tagged "@GuidRepository") is one format, known by the asset's
       /// id, with one data description per child set.
       /// </summary>
       private void LoadInputDataFormats(GenericSimpropAsset asset)
       {
           uint uDescriptionCount = 0;
           foreach (var set in asset.PropertySet.ChildSets)
           {
               ++uDescriptionCount;
           }
           InputDataFormatDB.AddInputDataFormat(asset.MetaData.ID, uDescriptionCount);
       }

       private void LoadShaderPipelineAsset(ShaderPipelineAsset asset)
       {
           foreach (var format in asset.ShaderInputDataFormats)
           {
               m_pNativeRenderer->AddShaderPipeline(asset.MetaData.ID, format.VertexFormat, format.InstanceFormat);
           }
       }

       /// <summary>
       /// CompositionTarget.Rendering handler: draws a frame, moved on by the time since the last
       /// one, and hands the back buffer to the D3DImage when there is one.
       /// </summary>
       private void Render(object sender, EventArgs e)
       {
           var now = DateTime.Now;
           m_pNativeRenderer->Render((float)(now - m_lastUpdate).TotalSeconds);
           m_lastUpdate = now;

           IntPtr backBuffer = new IntPtr(m_pNativeRenderer->GetBackBuffer());
           if (m_d3dImage == null || backBuffer == IntPtr.Zero || !m_d3dImage.IsFrontBufferAvailable)
           {
               return;
           }

           m_d3dImage.Lock();
           m_d3dImage.SetBackBuffer(System.Windows.Interop.D3DResourceType.IDirect3DSurface9, backBuffer);
           m_d3dImage.AddDirtyRect(new System.Windows.Int32Rect(0, 0, m_d3dImage.PixelWidth, m_d3dImage.PixelHeight));
           m_d3dImage.Unlock();
       }

       /// <summary>
       /// Dragging with the left button turns the camera by the movement since the last mouse move.
       /// </summary>
       private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
       {
           System.Windows.Point position = e.GetPosition(m_container);
           if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && m_lastMousePosition != null)
           {
               var last = (System.Windows.Point)m_lastMousePosition;
               m_pNativeRenderer->GetCamera()->HandleMouseInput((float)(position.X - last.X), (float)(position.Y - last.Y), 0.0f);
               e.Handled = true;
           }
           m_lastMousePosition = position;
       }

       private partial class MaterialVariationLoader
       {
           /// <summary>
           /// Previews the chain's model with, on each model material the chain maps, its material.
           /// </summary>
           private void Finish(Task task)
           {
               if (task.IsFaulted)
               {
                   throw task.Exception;
               }

               if (modelLoadTask == null)
               {
                   throw new Exception("The material variation names no model");
               }

               ModelObject previewObject = ModelObject.Load(modelLoadTask.Result.RawData);
               foreach (var materialTask in materialTasks)
               {
                   fixed (char* pName = materialTask.Key)
                   {
                       previewObject.m_pModel->SetMaterial(pName, materialTask.Value.Result.MetaData.ID, materialTask.Value.Result.ShaderPipeline);
                   }
               }
               renderer.SetPreview(previewObject);
           }
       }
   }

   /// <summary>
   /// The previewed model (Renderer.PreviewObjects): its LODs, each with its meshes.
   /// </summary>
   public unsafe class ModelObject
   {
      public System.Collections.Generic.IEnumerable<LODObject> LODs
      {
         get
         {
            return m_lods;
         }
      }

      /// <summary>
      /// Reads a model from its file's bytes.
      /// </summary>
      internal static ModelObject Load(byte[] data)
      {
         Model* pModel;
         fixed (byte* pData = data)
         {
            pModel = Model.Load(pData, (uint)data.Length);
         }

         if (pModel == null)
         {
            throw new Exception("Failed to load model");
         }
         return new ModelObject(pModel);
      }

      private ModelObject(Model* pModel)
      {
         m_pModel = pModel;

         uint uLODCount = pModel->GetLODCount();
         m_lods = new LODObject[uLODCount];
         for (uint uLOD = 0; uLOD < uLODCount; ++uLOD)
         {
            m_lods[uLOD] = new LODObject(pModel, uLOD);
         }
      }

      internal Model* m_pModel;
      private LODObject[] m_lods;
   }
}
