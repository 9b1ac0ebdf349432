/*
 * Keeps one link to the Flight process and turns each request into an awaitable task. A background
 * thread polls the link every second. On each new connection it reads the game mode, replays every
 * stored file mapping and asks for a file refresh. Each request method takes a fresh message id,
 * stores a pending entry under it, sends through Interop and awaits a TaskCompletionSource. The
 * Response handler completes that task when the reply with the same id arrives, and the
 * Disconnected handler fails it. Log and GameMode changes go out through PropertyChanged, and
 * Instance or GetInstanceAsync run Initialize before returning the shared object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace AlneRa
{
    public class ConnectionManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Created by Initialize and used for every send; its events drive logging, completion of
        /// pending requests and IsConnected notifications.
        /// </summary>
        private Interop interop;
        /// <summary>
        /// Stop flag for the connection loop; only the finalizer sets it to true, and the loop then
        /// exits after its current pass.
        /// </summary>
        private bool abort;
        private Thread thread;
        /// <summary>
        /// Last id handed out; Interlocked.Increment makes the first request id 1, apart from the
        /// -1 that the reconnect replay uses for messages nobody awaits.
        /// </summary>
        private int nextMessageId;
        private string logText;
        /// <summary>
        /// Stays null when the log file couldn't be opened; WriteLog then keeps entries only in
        /// Log.
        /// </summary>
        private StreamWriter swLog;
        private readonly object logLock = new object();

        private ConnectionManager()
        {
            // The toolkit's own Content folder beside the assembly is always the first mapping.
            // The flight loaded on entering mission editing from Playing is addressed under its
            // virtual root, "AlneRa".
            var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            listFileMappings.Add(new Tuple<string, string>(Path.Combine(assemblyPath, "Content"), "AlneRa"));
        }

        /// <summary>
        /// Signals the loop to stop, waits for the worker thread to finish its current pass, then
        /// drops and releases the connection.
        /// </summary>
        ~ConnectionManager()
        {
            abort = true;
            thread.Join();
            interop.Disconnect();
            interop.Dispose();
        }

        /// <summary>
        /// Shared by the single instance and checked before any Initialize call; set in Initialize
        /// and cleared when the connection loop ends.
        /// </summary>
        private static bool initialized = false;
        /// <summary>
        /// Built eagerly at type initialization; the constructor only seeds the mapping list, and
        /// connecting starts in Initialize.
        /// </summary>
        private static readonly ConnectionManager instance = new ConnectionManager();
        public static ConnectionManager Instance
        {
            get
            {
                // Unlocked check for the common case; Initialize repeats it under its lock, so
                // concurrent first callers set up only once.
                if (!initialized)
                {
                    instance.Initialize();
                }
                return instance;
            }
        }

        public string Log
        {
            get { return logText; }
            private set 
            {
                logText = value;
                NotifyPropertyChanged("Log");
            }
        }

        /// <summary>
        /// Same result as Instance, but Initialize runs on a thread-pool thread, so the caller
        /// doesn't block while the log file is opened and Interop is built.
        /// </summary>
        public static async Task<ConnectionManager> GetInstanceAsync()
        {
            if (!initialized)
            {
                await instance.InitializeAsync();
            }
            return instance;
        }

        public void Initialize()
        {
            // Stops two threads from initializing at once; the second caller waits here, then sees
            // initialized and returns.
            lock (this)
            {
                if (initialized)
                {
                    return;
                }

                try
                {
                    var logPath =
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                     "Flight Tools", "AlneRa", "ConnectionManager.log");
                    Directory.CreateDirectory(Path.GetDirectoryName(logPath));
                    swLog = new StreamWriter(logPath);
                }
                catch (Exception)
                {
                    // Initialization carries on; entries are then kept only in memory because
                    // swLog stays null.
                    WriteLog("Error: Couldn't create log file");
                }

                WriteLog("Starting Connection Manager");

                interop = new Interop();
                abort = false;
                // Set before the handlers are attached and the thread starts, so a caller blocked
                // on the lock returns at once afterwards.
                initialized = true;
                interop.Status += (msg) =>
                {
                    WriteLog(msg);
                };
                interop.Connected += () =>
                {
                    WriteLog("Connected");
                    NotifyPropertyChanged("IsConnected");
                };
                interop.Disconnected += () =>
                {
                    WriteLog("Disconnected");
                    // The replies to requests still pending never come, so those requests fail.
                    foreach (var messageId in pendingMessages.Keys)
                    {
                        object pending;
                        // TryRemove settles the race with the Response handler, so each pending
                        // task is completed at most once. Exactly one of the four casts below
                        // matches the stored entry, and the others yield null.
                        if (pendingMessages.TryRemove(messageId, out pending))
                        {
                            var failure = new NotConnectedException();
                            (pending as PendingMessage)?.taskCompletionSource.TrySetException(failure);
                            (pending as PendingMessage<bool>)?.taskCompletionSource.TrySetException(failure);
                            (pending as PendingMessage<double>)?.taskCompletionSource.TrySetException(failure);
                            (pending as PendingMessage<IList<double>>)?.taskCompletionSource.TrySetException(failure);
                        }
                    }
                    NotifyPropertyChanged("IsConnected");
                };
                interop.Response += (messageId, response) =>
                {
                    // The entry's type, fixed when the request was sent, decides how the untyped
                    // response is read: plain requests complete with true and ignore it, while
                    // typed ones cast it to bool, double or IList<double>.
                    object pending;
                    if (pendingMessages.TryRemove(messageId, out pending))
                    {
                        if (pending is PendingMessage)
                        {
                            ((PendingMessage)pending).taskCompletionSource.SetResult(true);
                        }
                        else if (pending is PendingMessage<bool>)
                        {
                            ((PendingMessage<bool>)pending).taskCompletionSource.SetResult((bool)response);
                        }
                        else if (pending is PendingMessage<double>)
                        {
                            ((PendingMessage<double>)pending).taskCompletionSource.SetResult((double)response);
                        }
                        else if (pending is PendingMessage<IList<double>>)
                        {
                            ((PendingMessage<IList<double>>)pending).taskCompletionSource.SetResult((IList<double>)response);
                        }
                        else
                        {
                            throw new Exception("Unexpected pending message type");
                        }

                    }
                    else if (messageId != -1)
                    {
                        // Replies to the reconnect replay carry id -1 and have no entry, so they
                        // are dropped; any other id without an entry throws inside the event
                        // handler.
                        throw new Exception("Unexpected pending message id");
                    }
                };


                WriteLog("Starting Connection Thread");
                // Background, so this thread doesn't keep the process alive on exit.
                thread = new Thread(WorkThreadFunction) { IsBackground = true };

                thread.Start();
            }
        }

        private async Task InitializeAsync()
        {
            var tcs = new TaskCompletionSource<bool>();
            // The task from Task.Run isn't awaited; completion is signalled through tcs once
            // Initialize returns.
            Task.Run(
                () =>
                {
                    Initialize();
                    tcs.SetResult(true);
                });
            await tcs.Task;
        }

        private void WriteLog(string message)
        {
            var entry = string.Format("[{0}] {1}", DateTime.Now.ToString("T"), message);
            // The whole session accumulates in memory, and every append raises PropertyChanged.
            // CRLF goes only between entries, e.g. "[14:03:22] Connected" with the culture's long
            // time pattern. Entries come from several threads: one appends at a time.
            lock (logLock)
            {
                Log += ((Log == null) ? "" : "\r\n") + entry;
                if (swLog != null)
                {
                    this.swLog.WriteLine(entry);
                    this.swLog.Flush();
                }
            }
        }

        /// <summary>
        /// Runs until abort is set: each pass checks the link, tries to connect while it is down,
        /// and on success rebuilds the state the Flight process needs.
        /// </summary>
        private async void WorkThreadFunction()
        {
            WriteLog("Connection thread running...");
            while (!abort)
            {
                try
                {
                    // CheckConnection runs first, so Connect is tried only while the link is down,
                    // and the block below runs once per new connection.
                    if (!interop.CheckConnection() && interop.Connect())
                    {
                        // Goes through the normal request path; if the link is lost again first,
                        // it throws NotConnectedException and the catch below logs it.
                        this.GameMode = await GetCurrentGameModeAsync(); // Initial report
                        // A copy, so a mapping added meanwhile (that call sends it itself) doesn't
                        // end the replay.
                        Tuple<string, string>[] mappings;
                        lock (listFileMappings) mappings = listFileMappings.ToArray();
                        foreach (var mapping in mappings)
                        {
                            // Sent with id -1, so no pending entry exists and the Response handler
                            // drops the replies; nothing here waits for them.
                            interop.SendAddFileMapping(-1, mapping.Item1, mapping.Item2);
                        }
                        // One refresh follows the whole replay rather than one per mapping.
                        interop.SendFileRefresh(-1);
                    }
                    Thread.Sleep(1000);
                }
                catch (Exception)
                {
                    // Failures, including one during the replay above, are logged and the loop
                    // retries after the same wait. abort is still honoured on the next pass.
                    WriteLog("Unexpected exception in connection thread.");
                    Thread.Sleep(1000);
                }
            }

            // Lets the next Instance or GetInstanceAsync access run Initialize again, creating a
            // new Interop and thread.
            initialized = false;
        }

        /// <summary>
        /// Pending entry for requests whose reply carries no value; the Response handler completes
        /// it with true.
        /// </summary>
        class PendingMessage
        {
            public TaskCompletionSource<bool> taskCompletionSource;
            public PendingMessage()
            {
                taskCompletionSource = new TaskCompletionSource<bool>();
            }
        }
        /// <summary>
        /// Pending entry for requests that return a value, completed with the response cast to T.
        /// </summary>
        class PendingMessage<T>
        {
            public TaskCompletionSource<T> taskCompletionSource;
            public PendingMessage()
            {
                taskCompletionSource = new TaskCompletionSource<T>();
            }
        }
        /// <summary>
        /// Values are PendingMessage or PendingMessage&lt;T&gt;, stored as object because the types
        /// differ. Entries are removed by the Response handler, or failed when the link drops.
        /// </summary>
        ConcurrentDictionary<int, object> pendingMessages = new ConcurrentDictionary<int, object>();
        /// <summary>
        /// Pairs of physical path and virtual root, in order of addition. The list object is the
        /// lock for every read and write, and the whole list is replayed on each new connection.
        /// </summary>
        List<Tuple<string, string>> listFileMappings = new List<Tuple<string, string>>();

        public bool IsConnected
        {
            // Asks Interop on every read; nothing here caches the state.
            get { return interop.IsConnected(); }
        }

        /// <summary>
        /// Last mode observed or set here; it is read from the process again only on reconnect and
        /// after TestCommandAsync.
        /// </summary>
        GameMode gameMode;
        public GameMode GameMode
        {
            get { return gameMode; }
            private set
            {
                gameMode = value;
                NotifyPropertyChanged("GameMode");
            }
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run on the thread that made the change, which may be the connection thread or a
        /// thread-pool thread.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        public async Task AddFileMappingAsync(string physicalPath, string virtualPath)
        {
            // Recorded before the connection check, so even when this throws NotConnectedException
            // the mapping stays listed and the replay sends it on the next connect.
            lock (listFileMappings)
            {
                listFileMappings.Add(new Tuple<string, string>(physicalPath, virtualPath));
            }
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    // The entry is registered before sending, so a reply that arrives at once
                    // already finds its task.
                    pendingMessages[messageId] = pending;

                    interop.SendAddFileMapping(messageId, physicalPath, virtualPath);
                    
                    // Completes when the Response handler sees this id, or fails with
                    // NotConnectedException if the link drops first.
                    await pending.taskCompletionSource.Task;
                });
                // A refresh follows each new mapping, as in the reconnect replay.
                await FileRefreshAsync();
            }
            else
            {
                throw new NotConnectedException();
            }
        }

        public async Task FileUnlockAsync()
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendFileUnlock(messageId);
                    
                    await pending.taskCompletionSource.Task;
                });
            }
            else
            {
                throw new NotConnectedException();
            }
        }

        public async Task FileRefreshAsync()
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendFileRefresh(messageId);
                    
                    await pending.taskCompletionSource.Task;
                });
            }
            else
            {
                throw new NotConnectedException();
            }
        }
        
        public async Task TestCommandAsync()
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendTest(messageId);
                    
                    await pending.taskCompletionSource.Task;
                    // After the test reply, the mode is read again and published through GameMode.
                    this.GameMode = await GetCurrentGameModeAsync();
                });
            }
            else
            {
                throw new NotConnectedException();
            }        
        }

        internal async Task<GameMode> GetCurrentGameModeAsync()
        {
            if (IsConnected)
            {
                return await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage<bool>();
                    pendingMessages[messageId] = pending;

                    interop.SendIsInMissionEditingMode(messageId);

                    bool isInMissionEditingMode = await pending.taskCompletionSource.Task;
                    // The process reports only a bool, so this never yields MissionTesting; that
                    // mode is reached only through SetCurrentGameModeAsync.
                    return isInMissionEditingMode ? GameMode.MissionEditing : GameMode.Playing;
                });
            }
            else
            {
                throw new NotConnectedException();
            }        
        }
        
        internal async Task LoadFlightAsync(string flightVirtualPath)
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendLoadFlight(messageId, flightVirtualPath);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }        
        }
        
        public async Task SetCurrentGameModeAsync(GameMode gameMode)
        {
            if (IsConnected)
            {
                // Compared with the cached mode, not one queried from the process; an equal mode
                // sends nothing.
                var currentGameMode = GameMode;
                if (currentGameMode == gameMode)
                {
                    return;
                }
                if (gameMode == GameMode.MissionEditing)
                {
                    await EnableMissionEditingModeAsync(true);
                    if (currentGameMode == GameMode.Playing)
                    {
                        // Only when coming from Playing does the viewer flight, reached through
                        // the AlneRa root mapped in the constructor, replace the current flight;
                        // coming from MissionTesting the loaded flight stays.
                        await LoadFlightAsync(@"AlneRa\ViewerSimFlight.flt");
                    }
                    await EnableSlewAsync(true);
                }
                else if (gameMode == GameMode.MissionTesting)
                {
                    if (currentGameMode == GameMode.Playing)
                    {
                        // Testing is reachable from MissionEditing but not straight from Playing.
                        throw new Exception("Invalid game mode transition");
                    }
                    await EnableMissionEditingModeAsync(false);
                    await EnableSlewAsync(false);
                }
                else if (gameMode == GameMode.Playing)
                {
                    await EnableMissionEditingModeAsync(false);
                    await EnableSlewAsync(false);
                    // Leaving editing or testing reloads the stock flight from the Core tree.
                    await LoadFlightAsync(@"Core\flights\other\fltsim.flt");
                }
                // Reached only when every step above succeeded; if one throws, the cached mode
                // keeps its old value.
                this.GameMode = gameMode;
            }
            else
            {
                throw new NotConnectedException();
            }        
        }

        public async Task EnableSlewAsync(bool enableSlew)
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendEnableSlew(messageId, enableSlew);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }            
        }

        internal async Task EnableMissionEditingModeAsync(bool enableMissionEditingMode)
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendEnableMissionEditingMode(messageId, enableMissionEditingMode);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }            
        }
        
        public async Task LoadMissionXmlAsync(string missionXml)
        {
            if (IsConnected)
            {
                // Switches to editing first; if already there nothing is sent, and from Playing
                // the viewer flight is loaded before the mission.
                await SetCurrentGameModeAsync(GameMode.MissionEditing);
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendLoadMissionXml(messageId, missionXml);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }            
        }

        public async Task LoadMissionAsync(string missionPath)
        {
            if (IsConnected)
            {
                // Same switch to editing as LoadMissionXmlAsync, then the mission is loaded by
                // path rather than from XML text.
                await SetCurrentGameModeAsync(GameMode.MissionEditing);
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    interop.SendLoadMission(messageId, missionPath);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }            
        }

        public async Task SetSimPositionAsync(double latitudeInDegrees, double longitudeInDegrees, double altitudeInMeters)
        {
            if (IsConnected)
            {
                await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage();
                    pendingMessages[messageId] = pending;

                    // The process takes radians and feet: 45° becomes π/4 ≈ 0.7854 rad, and 100 m
                    // becomes 100/0.3048 ≈ 328.08 ft.
                    interop.SendSetSimPosition(messageId,
                                               Math.PI*latitudeInDegrees/180.0,
                                               Math.PI*longitudeInDegrees/180.0,
                                               altitudeInMeters/0.3048);
                    
                    await pending.taskCompletionSource.Task;

                });
            }
            else
            {
                throw new NotConnectedException();
            }            
        }

        public async Task<double> GetSimStateAsync(string subSystem, string prop, Unit units, int index)
        {
            if (IsConnected)
            {
                return await Task.Run(async () =>
                {
                    var messageId = Interlocked.Increment(ref nextMessageId);
                    var pending = new PendingMessage<double>();
                    pendingMessages[messageId] = pending;

                    // The reply is the double produced by the Response handler's cast for
                    // PendingMessage<double>.
                    interop.SendGetSimState(messageId, subSystem, prop, units, index);
                    
                    return await pending.taskCompletionSource.Task;
                });
            }
            else
            {
                throw new NotConnectedException();
            }                        
        }

        public async Task<IList<double>> GetSimStatesAsync(IEnumerable<SimStateParams> inputs)
        {
            if (IsConnected)
            {
                // Unlike the other requests, this one registers and sends on the caller's thread
                // without Task.Run; the reply is a single list for the whole batch of inputs.
                var messageId = Interlocked.Increment(ref nextMessageId);
                var pending = new PendingMessage<IList<double>>();
                pendingMessages[messageId] = pending;

                interop.SendGetSimStates(messageId, inputs);
                return await pending.taskCompletionSource.Task;
            }
            else
            {
                throw new NotConnectedException();
            }                        
        }
    }
}
