/*
 * Hosts a window that previews assets in a Renderer drawing into the `image` control. The
 * constructor queues InitializeRendererAsync on the dispatcher, which creates the renderer and
 * then picks one preview from the command line: a model file, an asset id, or a fixed asset id.
 * Errors go to LastError rather than being thrown, except a failed renderer start, which shows a
 * message box. IsPreviewLoaded, IsPreviewValid and IsPreviewFailed are computed from renderer
 * state, so every renderer change raises change events for all three. Closing the window disposes
 * the renderer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using System.Windows.Controls;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until InitializeRendererAsync succeeds and stays null if creation throws, which is
        /// why IsPreviewLoaded checks it first.
        /// </summary>
        public Renderer Renderer { get; private set; }

        /// <summary>
        /// True only once loading has finished and the renderer itself reports a loaded preview.
        /// </summary>
        public bool IsPreviewValid
        {
            get
            {
                return IsPreviewLoaded && Renderer.IsPreviewLoaded;
            }
        }

        /// <summary>
        /// True when loading has finished but PreviewObjects is empty or its first element is null.
        /// Relies on IsPreviewLoaded having ruled out a null Renderer.
        /// </summary>
        public bool IsPreviewFailed
        {
            get 
            {
                return IsPreviewLoaded && Renderer.PreviewObjects.FirstOrDefault() == null;
            }
        }

        /// <summary>
        /// False both before the renderer exists and while it is loading. The other two flags build
        /// on this one.
        /// </summary>
        public bool IsPreviewLoaded
        {
            get
            {
                return Renderer != null && !Renderer.IsPreviewLoading;
            }
        }

        /// <summary>
        /// Every writer raises the "LastError" change by hand, because this auto-property does not
        /// raise it itself.
        /// </summary>
        public string LastError { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        #region "Ctors / dtors"

        public MainWindow()
        {
            // Set before InitializeComponent so that bindings created while loading the XAML
            // already resolve against this window's properties.
            DataContext = this;

            InitializeComponent();

            // Register some command bindings
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, new ExecutedRoutedEventHandler(Click_Open)));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, new ExecutedRoutedEventHandler(Click_About)));
            CommandBindings.Add(new CommandBinding(AppCommands.Exit, new ExecutedRoutedEventHandler(Click_Exit)));

            // Fills the combo with every CameraMode value.
            cameraModeCombo.ItemsSource = Enum.GetValues(typeof(CameraMode));
            // Queued on the dispatcher, so renderer creation runs after the constructor returns
            // and the window can finish building first.
            Dispatcher.InvokeAsync(async () => { await InitializeRendererAsync(); });
        }

        #endregion

        #region "Methods"
        
        /// <summary>
        /// Order matters: the renderer must exist and be subscribed before any preview call,
        /// because all preview paths call Renderer directly. If creation throws, the method returns
        /// before reading the command line, so no preview is attempted.
        /// </summary>
        private async Task InitializeRendererAsync()
        {
            try
            {
                Renderer = await Renderer.CreateAsync(image);
                Renderer.PropertyChanged += Renderer_PropertyChanged;

                await Dispatcher.InvokeAsync(() =>
                {
                    image.Visibility = Visibility.Visible;
                });
                
                // All four are announced because the three computed flags depended on a null
                // Renderer until now.
                NotifyPropertyChanged("Renderer");
                NotifyPropertyChanged("IsPreviewValid");
                NotifyPropertyChanged("IsPreviewLoaded");
                NotifyPropertyChanged("IsPreviewFailed");
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Failed to initialize renderer", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Element 0 is the program path, so a length of 2 means exactly one user argument. A
            // run with one file argument gives that file in args[1].
            var args = Environment.GetCommandLineArgs();
            if (args.Length == 2)
            {
                // The extension test ignores case, so a file ending in ".MODEL" also matches. The
                // file must exist at this moment.
                if (File.Exists(args[1]) && Path.GetExtension(args[1]).Equals(".model", StringComparison.OrdinalIgnoreCase))
                {
                    // Just a single file specified on the command line which looks like a Flight Model asset
                    await PreviewModelAsync(args[1]);
                }
                else
                {
                    // Not a model or file, see if it is a guid pointing to an asset
                    Guid assetId;
                    // Anything that is neither an existing .model file nor a parseable Guid ends
                    // up as an error message.
                    if (Guid.TryParse(args[1], out assetId))
                    {
                        await PreviewAssetAsync(assetId);
                    }
                    else
                    {
                        LastError = "Unexpected command line argument";
                        NotifyPropertyChanged("LastError");
                    }
                }
            }
            else
            {
                // Reached with no argument or with more than one. Both cases preview this fixed
                // asset id.
                await PreviewAssetAsync(new Guid("{38F7B0BA-4B65-4344-9FF2-E82D587DAE97}"));
            }
        }

        /// <summary>
        /// An empty or null property name means all properties changed, so each block fires. In
        /// that case every flag event is raised three times.
        /// </summary>
        private void Renderer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "PreviewObjects")
            {
                NotifyPropertyChanged("IsPreviewLoaded");
                NotifyPropertyChanged("IsPreviewValid");
                NotifyPropertyChanged("IsPreviewFailed");
            }

            if (String.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "IsPreviewLoaded")
            {
                NotifyPropertyChanged("IsPreviewLoaded");
                NotifyPropertyChanged("IsPreviewValid");
                NotifyPropertyChanged("IsPreviewFailed");
            }

            if (String.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "IsPreviewLoading")
            {
                NotifyPropertyChanged("IsPreviewLoaded");
                NotifyPropertyChanged("IsPreviewValid");
                NotifyPropertyChanged("IsPreviewFailed");
            }
        }

        /// <summary>
        /// The stream is disposed only after the renderer's awaited load completes. Errors from
        /// opening the file are caught along with load errors.
        /// </summary>
        private async Task PreviewModelAsync(string filePath)
        {
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                {
                    await Renderer.PreviewModelAsync(stream);
                }
            }
            catch (Exception exc)
            {
                // For an AggregateException only the direct inner messages are used, joined by
                // newlines. Two inner exceptions "A" and "B" give "A" and "B" on separate lines.
                string message = exc.Message;
                if (exc is AggregateException)
                {
                    message = String.Join(Environment.NewLine, ((AggregateException)exc).InnerExceptions.Select(x => x.Message));
                }

                // LastError is set on the dispatcher thread so the bound UI is updated from the
                // thread that owns it.
                await Dispatcher.InvokeAsync(() =>
                {
                    LastError = message;
                    NotifyPropertyChanged("LastError");
                });
            }
        }

        /// <summary>
        /// Resolves the id to metadata, then dispatches on the asset type. Each branch reports
        /// failures to LastError the same way PreviewModelAsync does.
        /// </summary>
        private async Task PreviewAssetAsync(Guid assetId)
        {
            IAssetMetadata meta = await AssetLocator.GetAssetMetadataAsync(assetId);
            // An unknown id yields a message containing the Guid text instead of a preview.
            if (meta == null)
            {
                await Dispatcher.InvokeAsync(() =>
                {
                    LastError = String.Format("Could not find asset with id {0}", assetId);
                    NotifyPropertyChanged("LastError");
                });
                return;
            }

            // Four asset types are handled. Any other type reaches the default case.
            switch (Asset.ToAssetType(meta.Type))
            {
                case Asset.Type.Model:
                    {
                        try
                        {
                            var modelAsset = await AssetManager.GetAssetAsync<ModelAsset>(assetId);
                            await Renderer.PreviewModelAsync(modelAsset);
                        }
                        catch (Exception exc)
                        {
                            var message = exc.Message;
                            if (exc is AggregateException)
                            {
                                message = String.Join(Environment.NewLine, ((AggregateException)exc).InnerExceptions.Select(x => x.Message));
                            }

                            await Dispatcher.InvokeAsync(() =>
                            {
                                LastError = message;
                                NotifyPropertyChanged("LastError");
                            });
                        }
                    }
                    break;

                case Asset.Type.Material:
                    {
                        try
                        {
                            var materialAsset = await AssetManager.GetAssetAsync<MaterialAsset>(assetId);
                            await Renderer.PreviewMaterialAsync(materialAsset);
                        }
                        catch (Exception exc)
                        {
                            var message = exc.Message;
                            if (exc is AggregateException)
                            {
                                message = String.Join(Environment.NewLine, ((AggregateException)exc).InnerExceptions.Select(x => x.Message));
                            }

                            await Dispatcher.InvokeAsync(() =>
                            {
                                LastError = message;
                                NotifyPropertyChanged("LastError");
                            });
                        }
                    }
                    break;

                case Asset.Type.MaterialVariation:
                    {
                        try
                        {
                            // Here the id goes straight to the renderer without loading the asset
                            // through AssetManager.
                            await Renderer.PreviewMaterialVariationAsync(assetId);
                        }
                        catch (Exception exc)
                        {
                            var message = exc.Message;
                            if (exc is AggregateException)
                            {
                                message = String.Join(Environment.NewLine, ((AggregateException)exc).InnerExceptions.Select(x => x.Message));
                            }

                            await Dispatcher.InvokeAsync(() =>
                            {
                                LastError = message;
                                NotifyPropertyChanged("LastError");
                            });
                        }
                    }
                    break;

                case Asset.Type.SeasonalVariation:
                    {

                        try
                        {
                            var svAsset = await AssetManager.GetAssetAsync<SeasonalVariationAsset>(assetId);
                            // The returned id is previewed as a material variation. Null is passed
                            // as the season argument.
                            var id = svAsset.GetAssetForSeason(null);
                            await Renderer.PreviewMaterialVariationAsync(id);
                        }
                        catch (Exception exc)
                        {
                            var message = exc.Message;
                            if (exc is AggregateException)
                            {
                                message = String.Join(Environment.NewLine, ((AggregateException)exc).InnerExceptions.Select(x => x.Message));
                            }

                            await Dispatcher.InvokeAsync(() =>
                            {
                                LastError = message;
                                NotifyPropertyChanged("LastError");
                            });
                        }
                    }
                    break;

                default:
                    await Dispatcher.InvokeAsync(() =>
                    {
                        LastError = "Unsupported asset type for previewing";
                        NotifyPropertyChanged("LastError");
                    });
                    break;
            }
        }

        #endregion

        #region "Command handlers"

        /// <summary>
        /// Declared async void because it is an event handler. Its exceptions are handled inside
        /// PreviewModelAsync.
        /// </summary>
        private async void Click_Open(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Only .model files are offered, matching the command-line file check.
            dialog.Filter = "Model|*.model";
            // Uses the directory remembered from the last successful open.
            dialog.InitialDirectory = Properties.Settings.Default.LastAssetPath;
            // ShowDialog returns a nullable bool, so the comparison with true also treats null as
            // a cancel.
            if (dialog.ShowDialog() == true)
            {
                // Stores the folder, not the file. Opening a file in a folder "x" saves "x" for
                // next time.
                Properties.Settings.Default.LastAssetPath = Path.GetDirectoryName(dialog.FileName);
                Properties.Settings.Default.Save();

                await PreviewModelAsync(dialog.FileName);
            }
        }

        private void Click_About(object sender, RoutedEventArgs e)
        {
            // Shown modally, so this handler returns only after the dialog closes.
            var dialog = new About("Flight Asset Viewer");
            dialog.ShowDialog();
        }

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            // Closing runs OnClosing, which releases the renderer.
            Close();
        }

        #endregion

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Renderer is null if initialization failed or had not finished yet.
            if (Renderer != null)
            {
                Renderer.Dispose();
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
