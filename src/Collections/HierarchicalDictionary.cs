/*
 * Layers a private local Hashtable over an optional parent IDictionary. Lookups check the local
 * table first and fall back to the parent, while Add, the indexer setter, Remove and Clear change
 * only the local table. Enumeration, Keys, Values, CopyTo and Count (when a parent is set) work on
 * a fresh merged snapshot from GetAllItems, in which local entries hide parent entries with the
 * same key.
 */
using System;
using System.Collections;

namespace WelveTec.Envalidate.Collections
{
    [Serializable]
    public class HierarchicalDictionary : IDictionary
    {
        /// <summary>
        /// Null means no fallback. Any IDictionary can be set, including another
        /// HierarchicalDictionary, which forms a chain.
        /// </summary>
        private IDictionary _parent = null;
        private IDictionary _dictionary = new Hashtable();

        public HierarchicalDictionary()
        {
        }

        public IDictionary Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private IDictionary Dictionary
        {
            get { return _dictionary; }
        }

        public object this[object key]
        {
            get
            {
                // Contains is tested instead of the fetched value, so a local key mapped to null
                // still hides the parent's value and returns null.
                if (Dictionary.Contains(key))
                {
                    return Dictionary[key];
                }
                else if (_parent != null)
                {
                    return _parent[key];
                }
                else
                    return null;
            }
            // Writes go only to the local table, so setting a key held by the parent hides it and
            // leaves the parent unchanged.
            set { Dictionary[key] = value; }
        }

        public IDictionary GetAllItems()
        {
            // A new table is built on each call, so the cost grows with both dictionaries, and
            // editing the result does not affect this dictionary.
            IDictionary newDictionary = new Hashtable();
            foreach (DictionaryEntry entry in Dictionary)
            {
                newDictionary.Add(entry.Key, entry.Value);
            }

            if (_parent != null)
            {
                foreach (DictionaryEntry entry in _parent)
                {
                    // Local entries are copied first, so the local value wins on a duplicate key.
                    // For example, local {a:1} and parent {a:2, b:3} give {a:1, b:3}.
                    if (!newDictionary.Contains(entry.Key))
                    {
                        newDictionary.Add(entry.Key, entry.Value);
                    }
                }
            }
            return newDictionary;
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            return GetAllItems().GetEnumerator();
        }

        public ICollection Keys
        {
            get { return GetAllItems().Keys; }
        }

        public ICollection Values
        {
            get { return GetAllItems().Values; }
        }

        public bool IsReadOnly
        {
            get { return Dictionary.IsReadOnly; }
        }

        public bool IsFixedSize
        {
            get { return Dictionary.IsFixedSize; }
        }

        public void Add(object key, object value)
        {
            // Hashtable.Add throws for a key already in the local table, but not for a key that
            // exists only in the parent.
            Dictionary.Add(key, value);
        }

        public void Clear()
        {
            // Parent entries stay visible through the indexer, Contains and enumeration after
            // clearing.
            Dictionary.Clear();
        }

        public bool ContainsLocal(object key)
        {
            return Dictionary.Contains(key);
        }

        public bool Contains(object key)
        {
            if (_parent == null)
            {
                return Dictionary.Contains(key);
            }
            else
            {
                return Dictionary.Contains(key) || _parent.Contains(key);
            }
        }

        public void Remove(object key)
        {
            // If the parent also has the key, it becomes visible again after removal.
            Dictionary.Remove(key);
        }

        public void CopyTo(Array array, int index)
        {
            GetAllItems().CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                if (_parent == null)
                {
                    return Dictionary.Count;
                }
                else
                {
                    // Counts distinct keys, not the sum of both tables. The example above gives 2,
                    // not 3.
                    return GetAllItems().Count;
                }
            }
        }

        public int CountLocal
        {
            get { return Dictionary.Count; }
        }

        public object SyncRoot
        {
            get { return Dictionary.SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return Dictionary.IsSynchronized; }
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
