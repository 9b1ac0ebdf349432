/*
 * Exercises LiveService end to end against the MySQL, HTTP and FTP servers on the loopback
 * address. The static constructor repoints the application's settings at those servers before any
 * test uses LiveService.Instance. Tests insert rows straight into the approved (flive) or pending
 * (flightlive) database, with MySql.Data commands or the generated table adapters, then read them
 * back through the service. The databases keep rows between runs, so every profile ID, username,
 * title and add-on ID is made unique: from lastId or a fresh GUID.
 */
using AlneRa.FlightLiveDataSetTableAdapters;
using MySql.Data.MySqlClient;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace AlneRa.Tests
{
    // Runs against the servers that AlneRa/start-servers.sh starts on 127.0.0.1 (.ci/run calls it).
    // JpegBitmapDecoder and MessageBox (WPF) don't load under Mono: the paths stop at them.
    public class LiveServiceTests
    {
        /// <summary>
        /// The Settings type is found by name in LiveService's assembly and cast to SettingsBase,
        /// so its indexer can set values by key without a compile-time reference to the type.
        /// </summary>
        static readonly SettingsBase settings = (SettingsBase)typeof(LiveService).Assembly
            .GetType("AlneRa.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Seeded from UTC ticks so IDs differ from those of earlier runs; Interlocked.Increment
        /// keeps them unique within a run.
        /// </summary>
        static long lastId = DateTime.UtcNow.Ticks;

        static LiveServiceTests()
        {
            // The chained assignment sets both database hosts to loopback; HTTP and FTP go to the
            // local ports the servers listen on. A static constructor runs once before the class's
            // first static use, so every test sees these values.
            settings["ApprovedDatabaseHost"] = settings["PendingDatabaseHost"] = "127.0.0.1";
            settings["HttpHost"] = "127.0.0.1:8021";
            settings["FtpHost"] = "127.0.0.1:2121";
        }

        static MySqlConnection Open(string database, string user)
        {
            // Each helper connection uses the user it is given; which user may write which
            // database is what the approval test checks.
            var connection = new MySqlConnection("Server=127.0.0.1;Database=" + database + ";UserId=" + user + ";Password=DB_PASSWORD;");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Inserts a LiveProfile row by column order (id, name, username, password) and returns its
        /// new ID.
        /// </summary>
        static long AddProfile(string name, string username, string password)
        {
            long liveId = Interlocked.Increment(ref lastId);
            using (var db = Open("flive", "DB_USERNAME_ADMIN"))
            using (var cmd = new MySqlCommand("INSERT INTO LiveProfile VALUES (@id, @name, @username, @password)", db))
            {
                cmd.Parameters.AddWithValue("@id", liveId);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@username", username);
                // Stored as ASCII bytes; any non-ASCII character would become '?'.
                cmd.Parameters.AddWithValue("@password", System.Text.Encoding.ASCII.GetBytes(password));
                cmd.ExecuteNonQuery();
            }
            return liveId;
        }

        [Fact]
        public void CatalogListsAddonsWithTheirAuthorsName()
        {
            // The username is built before AddProfile increments lastId, so it carries the
            // previous value while the row gets the next one.
            long author = AddProfile("Catalog Author", "author" + lastId, "pw");
            // 32 upper-case hex digits plus eight zeros make a 40-character ID; it is later
            // matched against addon.ID.ToString(), so that string form must come back upper case
            // and the same length.
            string contentId = Guid.NewGuid().ToString("N").ToUpper() + "00000000";
            using (var db = Open("flive", "DB_USERNAME_ADMIN"))
            using (var cmd = new MySqlCommand("INSERT INTO RegisteredAddon VALUES (@id, 'Big Island', 'Scenery', 'http://example.invalid/', '1.2.3', @author)", db))
            {
                cmd.Parameters.AddWithValue("@id", contentId);
                cmd.Parameters.AddWithValue("@author", author);
                cmd.ExecuteNonQuery();
            }

            var service = LiveService.Instance;
            // The list may fill after the call returns, so SpinUntil polls RegisteredAddons for up
            // to 10 seconds until the new row shows.
            service.RefreshRegisteredAddonList();
            Assert.True(SpinWait.SpinUntil(() => service.RegisteredAddons.Any(x => x.ID.ToString() == contentId), 10000));
            var addon = service.RegisteredAddons.Single(x => x.ID.ToString() == contentId);
            // The author's name comes from the LiveProfile row whose ID the add-on row references.
            Assert.Equal("Catalog Author", addon.Author);
            // The version text "1.2.3" is parsed into Version(1, 2, 3).
            Assert.Equal(new Version(1, 2, 3), addon.Version);
        }

        [Fact]
        public void SignInRefusesAWrongPassword()
        {
            string username = "pilot" + lastId;
            long liveId = AddProfile("Pilot", username, "secret");

            // A wrong password throws a plain Exception with this message; the right one then sets
            // CurrentUser.
            Assert.Equal("Unknown username/password", Assert.Throws<Exception>(() => LiveService.Instance.Login(username, "wrong")).Message);
            LiveService.Instance.Login(username, "secret");
            // LiveID is cast to long so it compares with the inserted ID.
            Assert.Equal(liveId, (long)LiveService.Instance.CurrentUser.LiveID);
            Assert.Equal(username, LiveService.Instance.CurrentUser.Username);
        }

        // Inserts as AddPendingAerocache does after its uploads.
        static string AddAerocache(string database, string user, string hint = "hint")
        {
            // The braces are kept in the stored ID, and tests compare AerocacheId against this
            // exact string.
            var id = "{" + Guid.NewGuid() + "}";
            var records = new FlightLiveDataSet();
            // The row is only added to the in-memory table here; it reaches the database through
            // Update below. The hint may be null.
            records.Aerocache.AddAerocacheRow(id, "Crater", hint, "http://127.0.0.1:8021/FlightLiveCDN/Aerocache", "p.jpg", 1, "t.jpg", uint.MaxValue,
                4, new DateTime(2026, 1, 1), new DateTime(2027, 1, 1), 19.5, -155.5, 120, true, 0, 0, 270, "volcano", 1000, 100, "PHTO",
                new ContentID(Guid.NewGuid()).ToString(), 500);
            using (var db = Open(database, user))
            using (var ta = new AerocacheTableAdapter())
            {
                // The adapter uses the helper's connection, so the row goes to the database and
                // user passed in.
                ta.Connection = db;
                // Update inserts each added row through the adapter's insert command.
                ta.Update(records);
            }
            return id;
        }

        [Fact]
        public void AerocachesAreListedFromTheirOwnDatabase()
        {
            var approvedId = AddAerocache("flive", "DB_USERNAME_ADMIN");
            var pendingId = AddAerocache("flightlive", "DB_USERNAME_PENDING");

            // Only the row written to flive is listed by GetAerocaches.
            Assert.Contains(LiveService.Instance.GetAerocaches(), x => x.AerocacheId == approvedId);
            Assert.DoesNotContain(LiveService.Instance.GetAerocaches(), x => x.AerocacheId == pendingId);
            var pending = LiveService.Instance.GetPendingAerocaches().Single(x => x.AerocacheId == pendingId);
            // Checks that column types survive the round trip: difficulty as byte, XP as int, the
            // AGL flag, airport, expiry and longitude.
            Assert.Equal(new object[] { "PHTO", (byte)4, true, 500, new DateTime(2027, 1, 1), -155.5 },
                new object[] { pending.NearestAirport, pending.Difficulty, pending.AltIsAGL, pending.XPGranted, pending.ExpiryTimestamp, pending.Longitude });
        }

        static void AddMessage(string database, string user, string title, string link = "http://example.invalid/")
        {
            using (var db = Open(database, user))
            using (var ta = new MessageOfTheDayTableAdapter())
            {
                ta.Connection = db;
                // Priority 200, offer ID ulong.MaxValue and picture CRC uint.MaxValue: the maxima
                // show whether unsigned columns keep their full range.
                ta.Insert("contents", title, link, 200, ulong.MaxValue, "http://127.0.0.1:8021/FlightLiveCDN", "news.jpg", uint.MaxValue);
            }
        }

        [Fact]
        public void MessagesOfTheDayAreListedFromTheirOwnDatabase()
        {
            string approved = "approved " + Guid.NewGuid(), pending = "pending " + Guid.NewGuid();
            AddMessage("flive", "DB_USERNAME_ADMIN", approved);
            AddMessage("flightlive", "DB_USERNAME_PENDING", pending);

            // Single also proves exactly one approved row carries this title.
            var row = LiveService.Instance.GetMessagesOfTheDay().Single(x => x.Title == approved);
            Assert.Equal(new object[] { (byte)200, ulong.MaxValue, uint.MaxValue }, new object[] { row.Priority, row.OfferId, row.PictureCRC });
            Assert.DoesNotContain(LiveService.Instance.GetMessagesOfTheDay(), x => x.Title == pending);
            // The pending message is listed only by the unapproved query.
            Assert.Contains(LiveService.Instance.GetUnapprovedMessagesOfTheDay(), x => x.Title == pending);
        }

        [Fact]
        public void AHintAndALinkLeftOutAreStoredEmpty()
        {
            // Null hint and null link are written through the adapters; both are expected back as
            // empty strings.
            var id = AddAerocache("flightlive", "DB_USERNAME_PENDING", null);
            string title = "no link " + Guid.NewGuid();
            AddMessage("flightlive", "DB_USERNAME_PENDING", title, null);

            Assert.Equal("", LiveService.Instance.GetPendingAerocaches().Single(x => x.AerocacheId == id).Hint);
            Assert.Equal("", LiveService.Instance.GetUnapprovedMessagesOfTheDay().Single(x => x.Title == title).LinkURL);
        }

        [Fact]
        public void AddMessageOfTheDayRefusesAPictureAlreadyOnTheServer()
        {
            // A unique name under temp; the same name is uploaded to the FTP MOD folder first, so
            // the service's existence check finds it.
            var picture = Path.Combine(Path.GetTempPath(), "motd" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            new WebClient { Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD") }
                .UploadFile("ftp://127.0.0.1:2121/MOD/" + Path.GetFileName(picture), picture);

            var ex = Assert.Throws<Exception>(() => LiveService.Instance.AddMessageOfTheDay("title", "contents", "", picture, 1, 0));
            Assert.Equal("Picture with the same name already exists on the server", ex.Message);
            // A local file that doesn't exist gives FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => LiveService.Instance.AddMessageOfTheDay("title", "contents", "", picture + ".gone", 1, 0));
        }

        [Fact]
        public void AnAnswerOfUnknownLengthIsNoPictureOnTheServer()
        {
            // Port 0 lets the OS choose a free port, read back from LocalEndpoint below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                // Serves two connections, each answered with 200, no Content-Length and a closed
                // connection, so the answer's length stays unknown.
                for (int i = 0; i < 2; i++)
                    using (var client = listener.AcceptTcpClient())
                    {
                        // One Read takes in the request; its content is not checked.
                        client.GetStream().Read(new byte[4096], 0, 4096);
                        var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nConnection: close\r\n\r\n");
                        client.GetStream().Write(answer, 0, answer.Length);
                    }
            });
            var picture = Path.GetTempFileName();
            // settings is static and shared, so HttpHost is switched to this listener only for the
            // call and restored in finally.
            settings["HttpHost"] = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                var ex = Assert.ThrowsAny<Exception>(() => LiveService.Instance.AddMessageOfTheDay("title", "contents", "", picture, 1, 0));
                // A 200 of unknown length must not count as the picture being on the server, so
                // whatever is thrown is not the duplicate message.
                Assert.NotEqual("Picture with the same name already exists on the server", ex.Message);
            }
            finally
            {
                settings["HttpHost"] = "127.0.0.1:8021";
                listener.Stop();
            }
        }

        [Fact]
        public void ApprovingTakesAnAdminLoginAfterAWrongOne()
        {
            string title = "approve " + Guid.NewGuid();
            AddMessage("flightlive", "DB_USERNAME_PENDING", title);
            // The pending row's id is what ApproveMessageOfTheDay takes.
            int id = LiveService.Instance.GetUnapprovedMessagesOfTheDay().Single(x => x.Title == title).id;

            // The pending and approved users are refused by MySQL; only the admin user can
            // approve.
            Assert.Throws<MySqlException>(() => LiveService.Instance.ApproveMessageOfTheDay(id, "DB_USERNAME_PENDING", "DB_PASSWORD"));
            Assert.Throws<MySqlException>(() => LiveService.Instance.ApproveMessageOfTheDay(id, "DB_USERNAME_APPROVED", "DB_PASSWORD"));
            // A password containing '=' is refused with ArgumentException, not a MySqlException.
            Assert.Throws<ArgumentException>(() => LiveService.Instance.ApproveMessageOfTheDay(id, "DB_USERNAME_ADMIN", "pass=word"));
            LiveService.Instance.ApproveMessageOfTheDay(id, "DB_USERNAME_ADMIN", "DB_PASSWORD");

            // Approval moves the row: present in the approved list, gone from the pending one.
            Assert.Contains(LiveService.Instance.GetMessagesOfTheDay(), x => x.Title == title);
            Assert.DoesNotContain(LiveService.Instance.GetUnapprovedMessagesOfTheDay(), x => x.Title == title);
        }

        [Fact]
        public void AddPendingAerocacheChecksItsValuesBeforeTheUploads()
        {
            // Every call passes picture paths that don't exist and returns the exception message;
            // each case changes one argument from a valid set.
            Func<string, string, string, DateTime, byte, string> refused = (name, keyword, airport, hidden, difficulty) =>
                Assert.ThrowsAny<Exception>(() => LiveService.Instance.AddPendingAerocache(Guid.Empty, name, "hint", "/nonexistent/p.jpg", "/nonexistent/t.jpg",
                    difficulty, hidden, new DateTime(2027, 1, 1), 19.5, -155.5, 120, true, 0, 0, 270, keyword, 1000, 100, airport,
                    new ContentID(Guid.NewGuid()), 500)).Message;
            var now = new DateTime(2026, 1, 1);

            Assert.Equal("Name cannot be empty", refused("", "volcano", "PHTO", now, 1));
            Assert.Equal("Search keywords cannot be empty", refused("Crater", "", "PHTO", now, 1));
            // A three-letter code is refused; the four-letter PHTO passes.
            Assert.Equal("Nearest airport must be a valid ICAO", refused("Crater", "volcano", "PHT", now, 1));
            // A hidden time later than the expiry is refused.
            Assert.Equal("Hidden time needs to be before the expiration time", refused("Crater", "volcano", "PHTO", new DateTime(2028, 1, 1), 1));
            // Difficulty 5 is refused, while 4 in the last case passes, so the upper bound is
            // inclusive.
            Assert.Equal("Difficulty should be between 0 and 4", refused("Crater", "volcano", "PHTO", now, 5));
            // Every value is valid here, so the first failure is the missing file, which is
            // checked before any upload.
            Assert.Equal("File doesn't exist", refused("Crater", "volcano", "PHTO", now, 4));
        }
    }
}
