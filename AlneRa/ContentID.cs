/*
 * Holds a content ID as a byte array that can be built from hex text or from a Guid. It prints as
 * uppercase hex, compares equal byte by byte, and orders bytes lexicographically, with the hash
 * kept consistent with that equality.
 */
using System;
using System.Linq;

namespace AlneRa
{
    [Serializable]
    public class ContentID
    {
        /// <summary>
        /// Twenty zero bytes by default. The string constructor replaces the array, while the Guid
        /// constructor fills part of it.
        /// </summary>
        private byte[] id = new byte[20];

        /// <summary>
        /// Each pair of hex digits becomes one byte, so "0A1B" gives {0x0A, 0x1B} and a 40-digit ID
        /// gives 20 bytes. The text needs an even number of digits, since an odd final digit makes
        /// Substring run past the end.
        /// </summary>
        public ContentID(string value)
        {
            id = Enumerable.Range(0, value.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(value.Substring(x, 2), 16)).ToArray();    
        }

        public ContentID(Guid guidID)
        {
            // The 16 Guid bytes fill positions 4 to 19, leaving the first four bytes zero.
            // Guid.Empty therefore gives 20 zero bytes.
            guidID.ToByteArray().CopyTo(id, 4);
        }

        /// <summary>
        /// Gives uppercase hex with no separators, which the string constructor parses back to the
        /// same bytes.
        /// </summary>
        public override string ToString()
        {
            return BitConverter.ToString(id).Replace("-", "");            
        }

        public static bool operator ==(ContentID a, ContentID b)
        {
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
                return true;

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;

            // IDs of unequal length differ; equal ones are compared byte by byte.
            if (a.id.Length != b.id.Length)
                return false;

            for (int i = 0; i < a.id.Length; i++)
            {
                if (a.id[i] != b.id[i])
                    return false;
            }
            return true;
        }

        public static bool operator !=(ContentID a, ContentID b)
        {
            return !(a == b);
        }

        public override bool Equals(object objB)
        {
            // A non-ContentID argument becomes null after the as cast, so the comparison returns
            // false.
            return this == objB as ContentID;
        }

        /// <summary>
        /// Hides object.Equals for calls written against ContentID and delegates to it, which still
        /// ends in the instance Equals override.
        /// </summary>
        public static bool Equals(object objA, object objB)
        {
            return object.Equals(objA, objB);
        }

        /// <summary>
        /// Byte-wise lexicographic order, the same order as the hex strings; a prefix sorts
        /// before the longer ID.
        /// </summary>
        public static bool operator <(ContentID a, ContentID b)
        {
            for (int i = 0; i < a.id.Length && i < b.id.Length; ++i)
            {
                if (a.id[i] < b.id[i])
                    return true;
                else if (a.id[i] != b.id[i])
                    return false;
            }
            return a.id.Length < b.id.Length;
        }

        public static bool operator >(ContentID a, ContentID b)
        {
            for (int i = 0; i < a.id.Length && i < b.id.Length; ++i)
            {
                if (a.id[i] > b.id[i])
                    return true;
                else if (a.id[i] != b.id[i])
                    return false;
            }
            return a.id.Length > b.id.Length;
        }

        public override int GetHashCode()
        {
            // Uses only bytes 12 to 19, which hold the tail of a Guid-based ID; a shorter ID
            // hashes its hex string.
            if (id.Length < 20)
                return ToString().GetHashCode();
            return BitConverter.ToInt32(id, 16) ^ BitConverter.ToInt32(id, 12);
        }

        /// <summary>
        /// Returns the internal array itself, so writing to it changes this ID.
        /// </summary>
        public byte[] GetBytes()
        {
            return id;
        }
    }
}
