/*
 * Stores a required package's ID, minimum version, display name and download URL as a mutable
 * value type. Because it is a struct, reading one from a list yields a copy, and setting its
 * properties leaves the stored element unchanged.
 */
using System;

namespace AlneRa
{
    [Serializable]
    public struct DLCDependency
    {
        public DLCDependency(ContentID id, Version version, string name, string url)
        {
            this.id = id;
            this.version = version;
            this.name = name;
            this.url = url;
        }

        public ContentID ID {
            get { return id; }
            set { id = value; }
        }
        public Version Version {
            get { return version; }
            set { version = value; }
        }
        public string Name {
            get { return name; }
            set { name = value; }
        }
        public string URL {
            get { return url; }
            set { url = value; }
        }

        public override string ToString()
        {
            return Name + " (" + Version + ")";
        }

        private ContentID id;
        private Version version;
        private string name;
        private string url;
    }
}
