/*
 * Keeps values in insertion order while mapping each key to its list position, so values can be
 * reached by key, key index or position, and they enumerate in the order they were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AlneRa
{
    internal class OrderedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, int> keyToIndex;
        private List<TValue> values;

        internal OrderedDictionary()
        {
            this.keyToIndex = new Dictionary<TKey, int>();
            this.values = new List<TValue>();
        }

        internal void Add(TKey key, TValue value)
        {
            // The key gets the next list position before the value is appended, and a duplicate
            // key throws here, leaving the list unchanged.
            keyToIndex.Add(key, values.Count);
            values.Add(value);
        }

        internal bool ContainsKey(TKey key)
        {
            return keyToIndex.ContainsKey(key);
        }

        internal int IndexOfKey(TKey key)
        {
            return keyToIndex[key];
        }

        internal TKey GetKeyByIndex(int index)
        {
            // Scans every key for the one whose stored position matches, and throws
            // InvalidOperationException when no key has that position.
            return keyToIndex.First(x => x.Value == index).Key;
        }

        internal TValue GetValueByIndex(int index)
        {
            return values[index];
        }

        internal int Count
        {
            get { return values.Count; }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (int i = 0; i < values.Count; i++)
            {
                yield return new KeyValuePair<TKey, TValue>(GetKeyByIndex(i), GetValueByIndex(i));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

}
