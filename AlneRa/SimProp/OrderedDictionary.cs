/*
 * Maps keys to values while keeping insertion order: each key is stored with the position its
 * value took in a list, so values can be fetched by key, by key index or by position, and are
 * enumerated in the order they were added. Nothing removes entries, so positions stay dense from 0
 * to Count - 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AlneRa.SimProp
{
    internal class OrderedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        internal
        OrderedDictionary()
        {
            this.keyToIndex = new Dictionary<TKey, Int32>();
            this.values = new List<TValue>();
        }

        internal
        void Add(TKey key, TValue value)
        {
            // Dictionary.Add runs first, so a duplicate key throws ArgumentException before the
            // value list grows, which keeps both collections in step.
            this.keyToIndex.Add(key, this.values.Count);
            this.values.Add(value);
        }

        internal
        Boolean ContainsKey(TKey key)
        {
            return this.keyToIndex.ContainsKey(key);
        }

        internal
        Int32 IndexOfKey(TKey key)
        {
            return this.keyToIndex[key];
        }

        internal
        TKey GetKeyByIndex(Int32 index)
        {
            // Scans every key entry for the one holding this index, so the cost grows with the key
            // count; an index with no key throws InvalidOperationException.
            return this.keyToIndex.First(x => x.Value == index).Key;
        }

        internal
        TValue GetValueByIndex(Int32 index)
        {
            return this.values[index];
        }

        internal
        Int32 Count
        {
            get { return this.values.Count; }
        }

        public
        IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (Int32 i = 0; i < this.values.Count; i++)
            {
                yield return new KeyValuePair<TKey, TValue>(GetKeyByIndex(i), GetValueByIndex(i));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private Dictionary<TKey, Int32> keyToIndex;
        private List<TValue> values;
    }
}
