/*
 * Gives lazily initialized singleton access to two MySQL databases, one for approved content and
 * one for content awaiting review, plus an FTP/HTTP host for images. The first read of Instance
 * runs Initialize, which starts a background load of the registered addon list and raises
 * PropertyChanged when that list is replaced. Every database call goes through OpenConnection,
 * which keeps one connection per DatabaseType slot. Submissions upload their JPEGs with a CRC,
 * then insert rows into the pending database. Approval copies a pending row into the approved
 * database and then deletes it from the pending one.
 */
using MySql.Data.MySqlClient;
using DamienG.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;


namespace AlneRa
{
    public class LiveService : INotifyPropertyChanged
    {
        const string ftpAddress = "ftp://ftp.content-host.example";
        const string ftpUsername = "FTP_USERNAME";
        const string ftpPassword = "FTP_PASSWORD";
        /// <summary>
        /// Appended after the HTTP host to build the pending-review URL that
        /// UploadImageToPendingWebServerPath checks for name clashes.
        /// </summary>
        const string httpPendingReviewPath = "/PENDING_REVIEW_PATH";

        /// <summary>
        /// Stays null until Login assigns it.
        /// </summary>
        public LiveProfile CurrentUser;
        /// <summary>
        /// Only RefreshRegisteredAddonList assigns this, from a thread-pool thread, so
        /// PropertyChanged for it is raised on that thread and not on the UI thread.
        /// </summary>
        public IList<RegisteredAddon> RegisteredAddons
        {
            get
            {
                return registeredAddons;
            }
            private set
            {
                // ToList builds a new list, so later changes to the sequence passed in don't show
                // through the property.
                registeredAddons = value.ToList();
                NotifyPropertyChanged("RegisteredAddons");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills info with the calling member's name when it is omitted. The null
        /// check skips raising the event when nothing is subscribed.
        /// </summary>
        void NotifyPropertyChanged([CallerMemberName] String info = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        struct DBInfo
        {
            public string address;
            public string database;
            public string username;
            public string password;
        }

        /// <summary>
        /// Entries are indexed by DatabaseType, so slot 0 is the approved database and slot 1 the
        /// pending one. There is no entry for ApprovedWriteable (2); OpenConnection builds that one
        /// from slot 0's address and database plus caller credentials.
        /// </summary>
        DBInfo[] databases = new DBInfo[]
        {
            new DBInfo() { address = Properties.Settings.Default.ApprovedDatabaseHost, database = "flive", username = "DB_USERNAME_APPROVED", password = "DB_PASSWORD" },
            new DBInfo() { address = Properties.Settings.Default.PendingDatabaseHost, database = "flightlive", username = "DB_USERNAME_PENDING", password = "DB_PASSWORD" },
        };

        /// <summary>
        /// The values index both databases and connections, so they must stay 0 to 2 in this order.
        /// </summary>
        enum DatabaseType
        {
            ApprovedReadOnly = 0,
            PendingWriteable = 1,
            ApprovedWriteable = 2
        }

        /// <summary>
        /// One cached connection per DatabaseType value; the length 3 matches the enum's three
        /// members.
        /// </summary>
        MySqlConnection[] connections = new MySqlConnection[3];
        List<RegisteredAddon> registeredAddons = new List<RegisteredAddon>();

        private LiveService()
        {
        }
        /// <summary>
        /// Closes any cached connections if the singleton is ever finalized.
        /// </summary>
        ~LiveService()
        {
            CloseConnections();
        }

        /// <summary>
        /// Set once RefreshRegisteredAddonList has started its task, not once the task finishes, so
        /// RegisteredAddons may still be empty right after Instance returns.
        /// </summary>
        static bool initialized = false;
        static readonly LiveService instance = new LiveService();

        public static LiveService Instance
        {
            get
            {
                // The unlocked check is a fast path. Initialize checks again under the lock, so
                // two threads racing here start the refresh only once.
                if (!initialized)
                    instance.Initialize();
                return instance;
            }
        }

        public void Initialize()
        {
            lock (this)
            {
                if (initialized)
                    return;
                RefreshRegisteredAddonList();
                initialized = true;
            }
        }

        /// <summary>
        /// Reuses the connection cached for the slot, creating it on first use. The
        /// ApprovedWriteable slot is closed and rebuilt on every call so that the username and
        /// password passed in are the ones used. The username and password are read only for that
        /// slot.
        /// </summary>
        MySqlConnection OpenConnection(DatabaseType dbType = DatabaseType.ApprovedReadOnly, string username = null, string password = null)
        {
            lock (this)
            {
                if (connections[(int)dbType] == null || dbType == DatabaseType.ApprovedWriteable)
                {
                    connections[(int)dbType]?.Close();
                    DBInfo db;
                    if (dbType == DatabaseType.ApprovedWriteable)
                    {
                        // Both values are joined into a key=value; connection string, where a ';'
                        // or '=' would start or split a key.
                        if (username.Contains(";") || username.Contains("=") || password.Contains(";") || password.Contains("="))
                            throw new ArgumentException("Invalid username/password");
                        db = new DBInfo() { address = databases[(int)DatabaseType.ApprovedReadOnly].address, database = databases[(int)DatabaseType.ApprovedReadOnly].database, username = username, password = password };
                    }
                    else
                        db = databases[(int)dbType];

                    string connectionString = "Server=" + db.address + ";Database=" + db.database +
                        ";UserId=" + db.username + ";Password=" + db.password + ";";
                    connections[(int)dbType] = new MySqlConnection(connectionString);
                }

                // A connection in any state but Closed or Connecting, such as Open, is returned as
                // is. A new connection starts Closed, so the first call falls through to Open.
                if (connections[(int)dbType].State != System.Data.ConnectionState.Closed && connections[(int)dbType].State != System.Data.ConnectionState.Connecting)
                    return connections[(int)dbType];

                try
                {
                    connections[(int)dbType].Open();
                    return connections[(int)dbType];
                }
                catch (MySqlException ex)
                {
                    // Only two numbers get a message: 0 means the server can't be reached and 1045
                    // is MySQL's access-denied code. Either way the exception is rethrown, so
                    // callers still see the failure.
                    switch (ex.Number)
                    {
                        case 0:
                            ShowMessage("Cannot connect to server.  Contact administrator");
                            break;

                        case 1045:
                            ShowMessage("Invalid username/password, please try again");
                            break;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Closed connections stay in the array, and OpenConnection reopens them later because
        /// their state is Closed. Returns false after showing the message of a MySqlException
        /// raised by Close.
        /// </summary>
        bool CloseConnections()
        {
            lock (this)
            {
                try
                {
                    foreach (var connection in connections)
                        if (connection != null)
                            connection.Close();
                    return true;
                }
                catch (MySqlException ex)
                {
                    ShowMessage(ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns at once; the work runs on the thread pool. Author ids are collected in row
        /// order, so authorIds[i] belongs to tmpList[i]. Names are fetched in a second pass because
        /// the first reader must be disposed before another command can run on the same MySQL
        /// connection. An exception here faults the task and RegisteredAddons keeps its previous
        /// list.
        /// </summary>
        public void RefreshRegisteredAddonList()
        {
            Task.Run(() =>
            {
                lock (this)
                {
                    var connection = OpenConnection();
                    if (connection == null)
                        return;

                    var tmpList = new List<RegisteredAddon>();
                    List<long> authorIds = new List<long>();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM RegisteredAddon", connection))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var addon = new RegisteredAddon();

                            // Direct casts mean a NULL in any of these columns throws
                            // InvalidCastException. Version parses text such as "1.2.0".
                            addon.ID = new ContentID((string)reader["ContentID"]);
                            addon.Name = (string)reader["Name"];
                            addon.Description = (string)reader["Description"];
                            addon.URL = (string)reader["URL"];
                            addon.Version = new Version((string)reader["Version"]);
                            tmpList.Add(addon);

                            // The Author column holds the author's LiveId, read as a long and
                            // resolved below.
                            authorIds.Add((long)reader["Author"]);
                        }
                    }
                    for (int i = 0; i < authorIds.Count; i++)
                        using (MySqlCommand cmd = new MySqlCommand("SELECT Name FROM LiveProfile WHERE LiveId=@liveId", connection))
                        {
                            cmd.Parameters.AddWithValue("@liveId", authorIds[i]);
                            using (MySqlDataReader reader = cmd.ExecuteReader())
                            {
                                // An addon whose author has no LiveProfile row stops the whole
                                // refresh.
                                if (!reader.Read())
                                    throw new Exception("Missing author");
                                tmpList[i].Author = (string)reader["Name"];
                            }
                        }

                    // Assigning through the property, not the field, is what raises
                    // PropertyChanged.
                    RegisteredAddons = tmpList;
                }
            });
        }

        /// <summary>
        /// Fill loads every row the adapter's query returns into a new table before the lock is
        /// released. Enumerating the result later therefore never touches the connection. Select(x
        /// =&gt; x) only exposes the typed rows as an IEnumerable.
        /// </summary>
        public IEnumerable<FlightLiveDataSet.AerocacheRow> GetAerocaches()
        {
            lock (this)
            {
                var connection = OpenConnection();

                FlightLiveDataSet.AerocacheDataTable aerocaches = new FlightLiveDataSet.AerocacheDataTable();
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.AerocacheTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Fill(aerocaches);
                }

                return aerocaches.Select(x => x);
            }
        }

        /// <summary>
        /// Same as GetAerocaches, but reads the pending-review database.
        /// </summary>
        public IEnumerable<FlightLiveDataSet.AerocacheRow> GetPendingAerocaches()
        {
            lock (this)
            {
                var connection = OpenConnection(DatabaseType.PendingWriteable);

                FlightLiveDataSet.AerocacheDataTable aerocaches = new FlightLiveDataSet.AerocacheDataTable();
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.AerocacheTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Fill(aerocaches);
                }

                return aerocaches.Select(x => x);
            }
        }

        /// <summary>
        /// Same pattern as GetAerocaches, filling a MessageOfTheDay table from the approved
        /// database.
        /// </summary>
        public IEnumerable<FlightLiveDataSet.MessageOfTheDayRow> GetMessagesOfTheDay()
        {
            lock (this)
            {
                var connection = OpenConnection();

                FlightLiveDataSet.MessageOfTheDayDataTable records = new FlightLiveDataSet.MessageOfTheDayDataTable();
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Fill(records);
                }

                return records.Select(x => x);
            }
        }

        /// <summary>
        /// Same as GetMessagesOfTheDay, but reads the pending-review database.
        /// </summary>
        public IEnumerable<FlightLiveDataSet.MessageOfTheDayRow> GetUnapprovedMessagesOfTheDay()
        {
            lock (this)
            {
                var connection = OpenConnection(DatabaseType.PendingWriteable);

                FlightLiveDataSet.MessageOfTheDayDataTable records = new FlightLiveDataSet.MessageOfTheDayDataTable();
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Fill(records);
                }

                return records.Select(x => x);
            }
        }

        /// <summary>
        /// Sends a HEAD request, so no body is downloaded. A file counts as present only if the
        /// server answers with a positive Content-Length. A WebException, such as a 404 or an
        /// unreachable host, counts as absent, and so does a response without a length, which
        /// reports -1.
        /// </summary>
        bool FileExistsOnWebServer(string uri)
        {
            var req = WebRequest.Create(uri);
            req.Method = "HEAD";
            try
            {
                using (WebResponse resp = req.GetResponse())
                {
                    return resp.ContentLength > 0;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }

        // The WPF calls (JpegBitmapDecoder here, MessageBox in ShowMessage) stand in methods of their own, so the
        // methods that call them also compile where WPF can't load (Mono) and run up to that call.
        static void CheckImageSize(Stream fileStream, int expectedWidth, int expectedHeight)
        {
            // Only the first frame's pixel size is checked, and it must match exactly. Input that
            // can't be decoded as JPEG throws from the decoder.
            JpegBitmapDecoder decoder = new JpegBitmapDecoder(fileStream, BitmapCreateOptions.None, BitmapCacheOption.None);
            var frame = decoder.Frames[0];
            if (frame.PixelWidth != expectedWidth || frame.PixelHeight != expectedHeight)
                throw new Exception(string.Format("Image size is not correct, should be {2}x{3}, but it is {0}x{1}",
                    decoder.Frames[0].PixelWidth, decoder.Frames[0].PixelHeight, expectedWidth, expectedHeight));
        }

        static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        void UploadImageToPendingWebServerPath(string localPath, int expectedWidth, int expectedHeight, string serverRelativePath, out uint crcPicture)
        {
            var httpAddress = "http://" + Properties.Settings.Default.HttpHost + "/FlightLiveCDN";
            var ftpPath = "ftp://" + Properties.Settings.Default.FtpHost + "/" + serverRelativePath;
            var httpApprovedWebPath = httpAddress + "/" + serverRelativePath;
            var httpPendingWebPath = "http://" + Properties.Settings.Default.HttpHost + httpPendingReviewPath + "/" + serverRelativePath;

            if (!File.Exists(localPath))
                throw new FileNotFoundException("File doesn't exist", localPath);

            if (FileExistsOnWebServer(httpApprovedWebPath) || FileExistsOnWebServer(httpPendingWebPath))
                throw new Exception("Picture with the same name already exists on the server");

            using (FileStream fileStream = File.OpenRead(localPath))
            {
                CheckImageSize(fileStream, expectedWidth, expectedHeight);

                // The decoder has already read from the stream. Without rewinding, Read would
                // start part-way through the file, return fewer bytes, and fail the length check
                // below.
                fileStream.Seek(0, SeekOrigin.Begin);
                byte[] data = new byte[fileStream.Length];
                // A single Read must return the whole file; a short read throws rather than
                // computing a CRC over partial data.
                if (data.Length != fileStream.Read(data, 0, data.Length))
                    throw new Exception("Unable to calculate image CRC");
                crcPicture = Crc32.Compute(data);

                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftpPath);
                ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                ftpRequest.Credentials = new NetworkCredential(ftpUsername, ftpPassword);
                ftpRequest.UsePassive = true;
                // Binary mode sends the JPEG bytes unchanged. KeepAlive false closes the FTP
                // control connection after this one upload.
                ftpRequest.UseBinary = true;
                ftpRequest.KeepAlive = false;
                using (var stream = ftpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// The 540x486 picture is uploaded under MOD/ before the row is inserted, so a failed
        /// upload inserts nothing. If the insert fails, the uploaded file stays, and a retry with
        /// the same filename is then rejected by the name-clash check. The row stores the CDN base
        /// address and filename separately, with the CRC.
        /// </summary>
        public void AddMessageOfTheDay(string title, string contents, string linkURL, string picturePath, byte priority, ulong offerId)
        {
            var httpAddress = "http://" + Properties.Settings.Default.HttpHost + "/FlightLiveCDN";
            var pictureFilename = Path.GetFileName(picturePath);

            uint crcPicture;
            UploadImageToPendingWebServerPath(picturePath, 540, 486, "MOD/" + pictureFilename, out crcPicture);

            lock (this)
            {
                var connection = OpenConnection(DatabaseType.PendingWriteable);
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Insert(contents, title, linkURL, priority, offerId, httpAddress, pictureFilename, crcPicture);
                }
            }
        }

        /// <summary>
        /// Unknown ids throw before anything is written. The row is inserted into the approved
        /// database with the caller's credentials before it is deleted from the pending one. A
        /// failed insert therefore leaves the message pending, while a failed delete leaves it in
        /// both databases.
        /// </summary>
        public void ApproveMessageOfTheDay(int motdId, string username, string password)
        {
            FlightLiveDataSet.MessageOfTheDayDataTable records = new FlightLiveDataSet.MessageOfTheDayDataTable();
            lock (this)
            {
                var connection = OpenConnection(DatabaseType.PendingWriteable);
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Fill(records);
                }
            }

            // Every pending message is loaded above and the match is found in memory.
            var row = records.FirstOrDefault(x => x.id == motdId);
            if (row == null)
                throw new ArgumentException("Invalid Id", "motdId");

            var approvedConnection = OpenConnection(DatabaseType.ApprovedWriteable, username, password);
            using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
            {
                ta.Connection = approvedConnection;
                ta.Insert(row.Message, row.Title, row.LinkURL, row.Priority, row.OfferId, row.OtherDataLocation, row.PictureFilename, row.PictureCRC);
            }

            lock (this)
            {
                var pendingConnection = OpenConnection(DatabaseType.PendingWriteable);
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.MessageOfTheDayTableAdapter())
                {
                    ta.Connection = pendingConnection;
                    ta.Delete(row.id);
                }
            }
        }

        /// <summary>
        /// Every check runs before any upload, so rejected input leaves nothing on the server. The
        /// lock is held through the checks, uploads and insert.
        /// </summary>
        public void AddPendingAerocache(Guid aerocacheId, string name, string hint, string previewImagePath, string thumbnailImagePath, byte difficulty, DateTime hiddenTimestamp, DateTime expiryTimestamp,
            double latitude, double longitude, float altitude, bool altIsAGL, float pitch, float bank, float heading,
            string searchKeyword, float poiDistance, float activationDistance, string nearestAirport, ContentID associatedContentId, int xpGranted)
        {
            lock (this)
            {
                /* Misc checks */
                if (string.IsNullOrEmpty(name))
                    throw new Exception("Name cannot be empty");
                if (string.IsNullOrEmpty(searchKeyword))
                    throw new Exception("Search keywords cannot be empty");
                // Requires exactly four characters and checks nothing else about the code.
                if (nearestAirport.Length != 4)
                    throw new Exception("Nearest airport must be a valid ICAO");
                if (hiddenTimestamp >= expiryTimestamp)
                    throw new Exception("Hidden time needs to be before the expiration time");

                // An empty id is replaced by a fresh Guid, which then names both image files and
                // the row.
                if (aerocacheId == Guid.Empty)
                    aerocacheId = Guid.NewGuid();

                var httpAddress = "http://" + Properties.Settings.Default.HttpHost + "/FlightLiveCDN/Aerocache";
                var previewImageFilename = aerocacheId + "_preview.jpg";
                var thumbnailFilename = aerocacheId + "_thumbnail.jpg";

                /* Verify metadata sizes etc... */
                if (difficulty >= 5)
                    throw new Exception("Difficulty should be between 0 and 4");
                // Altitude is accepted from 0 to 20000 inclusive; all bounds here are inclusive.
                if (latitude < -90 || latitude > 90 || longitude < -180 || longitude > 180 || altitude < 0 || altitude > 20000)
                    throw new Exception("Latitude, Longitude or Altitude are invalid");
                // Pitch and bank must be exactly zero, while heading may be anywhere from -180 to
                // 360.
                if (pitch != 0 || bank != 0 || heading < -180 || heading > 360)
                    throw new Exception("Pitch Bank or Heading are invalid");
                if (poiDistance < 0 || poiDistance > 5000)
                    throw new Exception("POI Distance is invalid");
                // Activation must be at least 10 and no more than poiDistance. For example, a
                // poiDistance of 500 allows 10 to 500, and any poiDistance below 10 rejects every
                // value.
                if (activationDistance < 10 || activationDistance > poiDistance)
                    throw new Exception("Activation Distance is invalid");
                if (xpGranted <= 0 || xpGranted > 10000)
                    throw new Exception("XP Granted is invalid");

                // Opening the connection before the uploads makes an unreachable database fail
                // before any file is sent.
                var connection = OpenConnection(DatabaseType.PendingWriteable);

                /* Upload preview image file */
                uint previewImageCRC;
                // 256x192 preview. If the thumbnail upload below fails, this preview stays on the
                // server.
                UploadImageToPendingWebServerPath(previewImagePath, 256, 192, "Aerocache/" + previewImageFilename, out previewImageCRC);
                
                /* Upload thumbnail image file */
                uint thumbnailCRC;
                UploadImageToPendingWebServerPath(thumbnailImagePath, 128, 96, "Aerocache/" + thumbnailFilename, out thumbnailCRC);

                /* Insert to database */
                var records = new FlightLiveDataSet();
                // The id is wrapped in braces because Guid.ToString() gives the form without them.
                // Adding the row to a new DataSet marks it Added, so Update below issues an INSERT
                // for it.
                records.Aerocache.AddAerocacheRow("{" + aerocacheId + "}", name, hint, httpAddress, previewImageFilename, previewImageCRC,
                    thumbnailFilename, thumbnailCRC, difficulty, hiddenTimestamp, expiryTimestamp, latitude, longitude, altitude, altIsAGL, pitch, bank, heading,
                    searchKeyword, poiDistance, activationDistance, nearestAirport, associatedContentId.ToString(), xpGranted);
                using (var ta = new AlneRa.FlightLiveDataSetTableAdapters.AerocacheTableAdapter())
                {
                    ta.Connection = connection;
                    ta.Update(records);
                }
            }
        }

        /// <summary>
        /// Uses the cached approved read-only connection. If LiveProfile.Login throws, CurrentUser
        /// keeps its previous value.
        /// </summary>
        public void Login(string username, string password)
        {
            lock (this)
            {
                var connection = OpenConnection();
                CurrentUser = LiveProfile.Login(connection, username, password);
            }
        }
    }

    /// <summary>
    /// Setters and constructor are internal, so code outside this assembly can only read addons
    /// that RefreshRegisteredAddonList built.
    /// </summary>
    public class RegisteredAddon
    {
        public ContentID ID { get; internal set; }

        public string Name { get; internal set; }

        public string Author { get; internal set; }

        public string Description { get; internal set; }

        public string URL { get; internal set; }

        public Version Version { get; internal set; }

        internal RegisteredAddon()
        {
        }
    }
}
