/*
 * Holds one aerocache's editable fields for a property grid, either defaulted for a new entry or
 * copied from a FlightLiveDataSet AerocacheRow. The attributes group and label fields for the grid
 * and state allowed ranges as text, but no setter here checks them. The Area the user sees is an
 * AerocacheContent value mapped to and from AssociatedContentId through the fixed
 * aerocacheContentIds array. AssociatedContentId is the value that is stored and sent, and
 * AssociatedContent is only a view of it.
 */
using System;
using System.Linq;

namespace AlneRa
{
    public class AerocacheVM
    {
        /// <summary>
        /// AddAerocacheWindow sends this as a byte index, and the row constructor reads it back by
        /// casting the stored byte, so reordering members changes what stored values mean.
        /// </summary>
        public enum AerocacheDifficulty
        {
            OneStar,
            TwoStars,
            ThreeStars,
            FourStars,
            FiveStars
        }
        /// <summary>
        /// Each member's numeric value is an index into aerocacheContentIds, so the order here must
        /// match that array.
        /// </summary>
        public enum AerocacheContent
        {
            BigIsland,
            Hawaii,
            Alaska,
            World
        }
        /// <summary>
        /// This public field holds the id that is sent as the area. The row constructor sets it
        /// directly, and the AssociatedContent setter sets it through the array.
        /// </summary>
        public ContentID AssociatedContentId;

        /// <summary>
        /// Field initializers run before any constructor body, so this array is filled by the time
        /// the parameterless constructor sets AssociatedContent.
        /// </summary>
        private readonly ContentID[] aerocacheContentIds = new ContentID[]
        {
            new ContentID("0000000000000000000000000000000000000000"),
            new ContentID("6CEB63A6F8E30EB01603D1695F0DDC14AE95C8B1"),
            new ContentID("A956054769629E09F0159D73DBF23B351F59B859"),
            new ContentID(Guid.Parse("{29CFD9BC-3363-46BC-B219-CE34EAED5F36}"))
        };

        
        public AerocacheVM()
        {
            // Defaults are altitude above ground and 1000 for both distances and for XP, so
            // ActivationDistance starts equal to POIDistance.
            AltIsAGL = true;
            ActivationDistance = 1000;
            POIDistance = 1000;
            XPGranted = 1000;
            // The area starts at the first one, so the id sent is never null.
            AssociatedContent = AerocacheContent.BigIsland;
        }

        /// <summary>
        /// Copies every column of the row. The area is taken as a raw id rather than through
        /// AssociatedContent, so an id that is not in aerocacheContentIds is kept as it is.
        /// </summary>
        public AerocacheVM(FlightLiveDataSet.AerocacheRow source)
        {
            ActivationDistance = source.ActivationDistance;
            // The row stores the id as a string; Guid.Parse throws FormatException if it is not a
            // valid Guid.
            AerocacheId = Guid.Parse(source.AerocacheId);
            AltIsAGL = source.AltIsAGL;
            Altitude = source.Altitude;
            AssociatedContentId = new ContentID(source.AssociatedContentId);
            Bank = source.Bank;
            // The byte is cast without a range check, so a stored 7 gives an AerocacheDifficulty
            // with no named member; 0 to 4 map to OneStar through FiveStars.
            Difficulty = (AerocacheDifficulty)source.Difficulty;
            ExpiryTimestamp = source.ExpiryTimestamp;
            Heading = source.Heading;
            HiddenTimestamp = source.HiddenTimestamp;
            Hint = source.Hint;
            Latitude = source.Latitude;
            Longitude = source.Longitude;
            Name = source.Name;
            NearestAirport = source.NearestAirport;
            Pitch = source.Pitch;
            POIDistance = source.POIDistance;
            PreviewImagePath = source.PreviewImageFilename;
            SearchKeyword = source.SearchKeyword;
            ThumbnailImagePath = source.ThumbnailImageFilename;
            XPGranted = source.XPGranted;
        }

        /// <summary>
        /// Private setters here and on both timestamps mean only the row constructor fills them. A
        /// new aerocache leaves them at their defaults, and AddAerocacheWindow supplies its own id
        /// and times.
        /// </summary>
        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.Description("Unique id of the aerocache.  This will be set automatically for new aerocaches.")]
        public Guid AerocacheId { get; private set; }

        [System.ComponentModel.Category("Description")]
        public string Name { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        public string Hint { get; set; }

        [System.ComponentModel.Category("Description")]
        [System.ComponentModel.Description("Path to a JPG.  The image must be 256x192.")]
        [FilePathEditorSettings("JPG|*.jpg")]
        [System.ComponentModel.Editor(typeof(FilePathEditor), typeof(FilePathEditor))]
        public string PreviewImagePath { get; set; }

        [System.ComponentModel.Category("Description")]
        [System.ComponentModel.Description("Path to a JPG.  The image must be 128x96.")]
        [FilePathEditorSettings("JPG|*.jpg")]
        [System.ComponentModel.Editor(typeof(FilePathEditor), typeof(FilePathEditor))]
        public string ThumbnailImagePath { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.Description("How hard the aerocache is to find.  More stars is more difficult.")]
        public AerocacheDifficulty Difficulty { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("Start Time")]
        [System.ComponentModel.Description("Time when the aerocache will start showing up in the world.  This will be set automatically for new aerocaches.")]
        public DateTime HiddenTimestamp { get; private set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("End Time")]
        [System.ComponentModel.Description("Time when the aerocache will stop showing up in the world.  This will be set automatically for new aerocaches.")]
        public DateTime ExpiryTimestamp { get; private set; }

        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Latitude (Degrees)")]
        public double Latitude { get; set; }

        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Longitude (Degrees)")]
        public double Longitude { get; set; }

        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Altitude (Meters)")]
        [System.ComponentModel.Description("Must be between 0 and 20000")]
        public float Altitude { get; set; }

        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Altitude is AGL")]
        [System.ComponentModel.Description("If checked, the altitude represents a distance Above Ground Level, otherwise it is from Mean Sea Level.")]
        public bool AltIsAGL { get; set; }

        [System.ComponentModel.Category("Orientation")]
        [System.ComponentModel.DisplayName("Pitch (Degrees)")]
        public float Pitch { get; set; }

        [System.ComponentModel.Category("Orientation")]
        [System.ComponentModel.DisplayName("Bank (Degrees)")]
        public float Bank { get; set; }

        [System.ComponentModel.Category("Orientation")]
        [System.ComponentModel.DisplayName("Heading (Degrees)")]
        public float Heading { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("Search Keywords")]
        public string SearchKeyword { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("POI Distance (Meters)")]
        [System.ComponentModel.Description("Must be between 0 and 5000")]
        public float POIDistance { get; set; }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("Activation Distance (Meters)")]
        [System.ComponentModel.Description("Must be between 10 and POI Distance")]
        public float ActivationDistance { get; set; }

        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Nearest Airport (ICAO)")]
        public string NearestAirport { get; set; }


        [System.ComponentModel.Category("Location")]
        [System.ComponentModel.DisplayName("Area")]
        public AerocacheContent AssociatedContent 
        { 
            // Looks the id up using ContentID's equality. If the id is not in the array, IndexOf
            // returns -1, which casts to an AerocacheContent with no named member.
            get => (AerocacheContent)Array.IndexOf(aerocacheContentIds, AssociatedContentId); 
            // Casting back indexes the array, so a value outside 0 to 3 throws
            // IndexOutOfRangeException; World, value 3, picks the id built from a Guid.
            set => AssociatedContentId = aerocacheContentIds[(int)value];
        }

        [System.ComponentModel.Category("Aerocache")]
        [System.ComponentModel.DisplayName("XP Granted")]
        [System.ComponentModel.Description("Between 0 and 10000")]
        public int XPGranted { get; set; }
    }
}
