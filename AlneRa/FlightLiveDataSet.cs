using MySql.Data.MySqlClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlneRa
{
    /// <summary>
    /// Typed dataset of the live service's two tables, Aerocache and MessageOfTheDay, which both
    /// databases (approved and pending) hold with the same columns (AlneRa/sql/schema.sql).
    /// </summary>
    public class FlightLiveDataSet : DataSet
    {
        public AerocacheDataTable Aerocache { get; private set; }
        public MessageOfTheDayDataTable MessageOfTheDay { get; private set; }

        /// <summary>
        /// The tables are added under their own names; AerocacheTableAdapter.Update finds its table
        /// by the name "Aerocache".
        /// </summary>
        public FlightLiveDataSet()
        {
            Aerocache = new AerocacheDataTable();
            MessageOfTheDay = new MessageOfTheDayDataTable();
            Tables.Add(Aerocache);
            Tables.Add(MessageOfTheDay);
        }

        public class AerocacheDataTable : DataTable, IEnumerable<AerocacheRow>
        {
            /// <summary>
            /// Column order matters: AddAerocacheRow passes its values to Rows.Add by position, so
            /// inserting or moving a column shifts every value after it. Column names must match
            /// the database, because Fill and the command builder match on them.
            /// </summary>
            public AerocacheDataTable() : base("Aerocache")
            {
                Columns.Add("AerocacheId", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Hint", typeof(string));
                Columns.Add("OtherDataLocation", typeof(string));
                Columns.Add("PreviewImageFilename", typeof(string));
                // The CRC columns are uint, the type Crc32.Compute returns in
                // UploadImageToPendingWebServerPath.
                Columns.Add("PreviewImageCRC", typeof(uint));
                Columns.Add("ThumbnailImageFilename", typeof(string));
                Columns.Add("ThumbnailImageCRC", typeof(uint));
                // AddPendingAerocache only lets 0 to 4 through.
                Columns.Add("Difficulty", typeof(byte));
                Columns.Add("HiddenTimestamp", typeof(DateTime));
                Columns.Add("ExpiryTimestamp", typeof(DateTime));
                Columns.Add("Latitude", typeof(double));
                Columns.Add("Longitude", typeof(double));
                Columns.Add("Altitude", typeof(float));
                Columns.Add("AltIsAGL", typeof(bool));
                Columns.Add("Pitch", typeof(float));
                Columns.Add("Bank", typeof(float));
                Columns.Add("Heading", typeof(float));
                Columns.Add("SearchKeyword", typeof(string));
                Columns.Add("POIDistance", typeof(float));
                Columns.Add("ActivationDistance", typeof(float));
                Columns.Add("NearestAirport", typeof(string));
                Columns.Add("AssociatedContentId", typeof(string));
                Columns.Add("XPGranted", typeof(int));
            }

            /// <summary>
            /// A null Hint is stored as an empty string, so the Hint accessor's string cast holds
            /// for rows added here. Other arguments are stored as given.
            /// </summary>
            public AerocacheRow AddAerocacheRow(string AerocacheId, string Name, string Hint, string OtherDataLocation, string PreviewImageFilename, uint PreviewImageCRC,
                string ThumbnailImageFilename, uint ThumbnailImageCRC, byte Difficulty, DateTime HiddenTimestamp, DateTime ExpiryTimestamp, double Latitude, double Longitude,
                float Altitude, bool AltIsAGL, float Pitch, float Bank, float Heading, string SearchKeyword, float POIDistance, float ActivationDistance,
                string NearestAirport, string AssociatedContentId, int XPGranted)
            {
                // The cast holds because NewRowFromBuilder makes every new row an AerocacheRow.
                return (AerocacheRow)Rows.Add(AerocacheId, Name, Hint ?? "", OtherDataLocation, PreviewImageFilename, PreviewImageCRC,
                    ThumbnailImageFilename, ThumbnailImageCRC, Difficulty, HiddenTimestamp, ExpiryTimestamp, Latitude, Longitude,
                    Altitude, AltIsAGL, Pitch, Bank, Heading, SearchKeyword, POIDistance, ActivationDistance,
                    NearestAirport, AssociatedContentId, XPGranted);
            }

            /// <summary>
            /// These three overrides make every row this table creates, including rows created by
            /// Fill and by copies of the table, an AerocacheRow. Without them the casts in
            /// GetEnumerator and AddAerocacheRow would fail.
            /// </summary>
            protected override DataTable CreateInstance() { return new AerocacheDataTable(); }
            protected override Type GetRowType() { return typeof(AerocacheRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AerocacheRow(builder); }
            /// <summary>
            /// Lets LINQ run over the table directly and yield typed rows.
            /// </summary>
            public IEnumerator<AerocacheRow> GetEnumerator() { return Rows.Cast<AerocacheRow>().GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>
        /// Each accessor unboxes the column value directly, so a DBNull in that column throws
        /// InvalidCastException.
        /// </summary>
        public class AerocacheRow : DataRow
        {
            internal AerocacheRow(DataRowBuilder builder) : base(builder) { }

            public string AerocacheId { get { return (string)this["AerocacheId"]; } }
            public string Name { get { return (string)this["Name"]; } }
            public string Hint { get { return (string)this["Hint"]; } }
            public string PreviewImageFilename { get { return (string)this["PreviewImageFilename"]; } }
            public string ThumbnailImageFilename { get { return (string)this["ThumbnailImageFilename"]; } }
            public byte Difficulty { get { return (byte)this["Difficulty"]; } }
            public DateTime HiddenTimestamp { get { return (DateTime)this["HiddenTimestamp"]; } }
            public DateTime ExpiryTimestamp { get { return (DateTime)this["ExpiryTimestamp"]; } }
            public double Latitude { get { return (double)this["Latitude"]; } }
            public double Longitude { get { return (double)this["Longitude"]; } }
            public float Altitude { get { return (float)this["Altitude"]; } }
            public bool AltIsAGL { get { return (bool)this["AltIsAGL"]; } }
            public float Pitch { get { return (float)this["Pitch"]; } }
            public float Bank { get { return (float)this["Bank"]; } }
            public float Heading { get { return (float)this["Heading"]; } }
            public string SearchKeyword { get { return (string)this["SearchKeyword"]; } }
            public float POIDistance { get { return (float)this["POIDistance"]; } }
            public float ActivationDistance { get { return (float)this["ActivationDistance"]; } }
            public string NearestAirport { get { return (string)this["NearestAirport"]; } }
            public string AssociatedContentId { get { return (string)this["AssociatedContentId"]; } }
            public int XPGranted { get { return (int)this["XPGranted"]; } }
        }

        public class MessageOfTheDayDataTable : DataTable, IEnumerable<MessageOfTheDayRow>
        {
            public MessageOfTheDayDataTable() : base("MessageOfTheDay")
            {
                // id is filled from the database only; Insert leaves it out of its column list, so
                // the database assigns it.
                Columns.Add("id", typeof(int));
                Columns.Add("Message", typeof(string));
                Columns.Add("Title", typeof(string));
                Columns.Add("LinkURL", typeof(string));
                Columns.Add("Priority", typeof(byte));
                // OfferId is ulong, and the accessor unboxes exactly that type.
                Columns.Add("OfferId", typeof(ulong));
                Columns.Add("OtherDataLocation", typeof(string));
                Columns.Add("PictureFilename", typeof(string));
                Columns.Add("PictureCRC", typeof(uint));
            }

            protected override DataTable CreateInstance() { return new MessageOfTheDayDataTable(); }
            protected override Type GetRowType() { return typeof(MessageOfTheDayRow); }
            /// <summary>
            /// As in AerocacheDataTable, every row this table creates is a MessageOfTheDayRow, so
            /// the cast in GetEnumerator holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MessageOfTheDayRow(builder); }
            public IEnumerator<MessageOfTheDayRow> GetEnumerator() { return Rows.Cast<MessageOfTheDayRow>().GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>
        /// Accessors unbox directly; a DBNull in a column throws InvalidCastException.
        /// </summary>
        public class MessageOfTheDayRow : DataRow
        {
            internal MessageOfTheDayRow(DataRowBuilder builder) : base(builder) { }

            public int id { get { return (int)this["id"]; } }
            public string Message { get { return (string)this["Message"]; } }
            public string Title { get { return (string)this["Title"]; } }
            public string LinkURL { get { return (string)this["LinkURL"]; } }
            public byte Priority { get { return (byte)this["Priority"]; } }
            public ulong OfferId { get { return (ulong)this["OfferId"]; } }
            public string OtherDataLocation { get { return (string)this["OtherDataLocation"]; } }
            public string PictureFilename { get { return (string)this["PictureFilename"]; } }
            public uint PictureCRC { get { return (uint)this["PictureCRC"]; } }
        }
    }
}

namespace AlneRa.FlightLiveDataSetTableAdapters
{
    /// <summary>
    /// Reads the Aerocache table of the database its Connection is open on, and inserts the rows
    /// added to a FlightLiveDataSet.
    /// </summary>
    public class AerocacheTableAdapter : IDisposable
    {
        /// <summary>
        /// The adapter does not own the connection, and Dispose does nothing. The data adapter
        /// opens a closed connection for the call and leaves it as it found it.
        /// </summary>
        public MySqlConnection Connection { get; set; }

        public int Fill(FlightLiveDataSet.AerocacheDataTable dataTable)
        {
            // Returns the number of rows added to dataTable.
            using (var adapter = new MySqlDataAdapter("SELECT * FROM Aerocache", Connection))
                return adapter.Fill(dataTable);
        }

        public int Update(FlightLiveDataSet dataSet)
        {
            // The command builder derives the INSERT from this SELECT. Update only writes rows of
            // the table named "Aerocache" whose state is Added, Modified or Deleted;
            // AddAerocacheRow leaves its rows Added.
            using (var adapter = new MySqlDataAdapter("SELECT * FROM Aerocache", Connection))
            using (var builder = new MySqlCommandBuilder(adapter))
                return adapter.Update(dataSet, "Aerocache");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Reads, inserts and deletes messages of the day in the database its Connection is open on.
    /// </summary>
    public class MessageOfTheDayTableAdapter : IDisposable
    {
        public MySqlConnection Connection { get; set; }

        public int Fill(FlightLiveDataSet.MessageOfTheDayDataTable dataTable)
        {
            using (var adapter = new MySqlDataAdapter("SELECT * FROM MessageOfTheDay", Connection))
                return adapter.Fill(dataTable);
        }

        /// <summary>
        /// id is omitted so the database assigns it. A null LinkURL is stored as an empty string;
        /// other values go in as given.
        /// </summary>
        public int Insert(string Message, string Title, string LinkURL, byte Priority, ulong OfferId, string OtherDataLocation, string PictureFilename, uint PictureCRC)
        {
            using (var cmd = new MySqlCommand("INSERT INTO MessageOfTheDay (Message, Title, LinkURL, Priority, OfferId, OtherDataLocation, PictureFilename, PictureCRC) " +
                "VALUES (@Message, @Title, @LinkURL, @Priority, @OfferId, @OtherDataLocation, @PictureFilename, @PictureCRC)", Connection))
            {
                cmd.Parameters.AddWithValue("@Message", Message);
                cmd.Parameters.AddWithValue("@Title", Title);
                cmd.Parameters.AddWithValue("@LinkURL", LinkURL ?? "");
                cmd.Parameters.AddWithValue("@Priority", Priority);
                cmd.Parameters.AddWithValue("@OfferId", OfferId);
                cmd.Parameters.AddWithValue("@OtherDataLocation", OtherDataLocation);
                cmd.Parameters.AddWithValue("@PictureFilename", PictureFilename);
                cmd.Parameters.AddWithValue("@PictureCRC", PictureCRC);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the rows affected; 0 when no message has that id.
        /// </summary>
        public int Delete(int id)
        {
            using (var cmd = new MySqlCommand("DELETE FROM MessageOfTheDay WHERE id=@id", Connection))
            {
                cmd.Parameters.AddWithValue("@id", id);
                return cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }
}
