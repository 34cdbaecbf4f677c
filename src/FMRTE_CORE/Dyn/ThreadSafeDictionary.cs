/*
 * Wraps a Dictionary in a copy-on-write scheme so reads take no lock: the field always points at a
 * dictionary that this class never changes after publishing it. Each write copies the current
 * snapshot, changes the copy and swaps it in with Interlocked.CompareExchange, starting over from
 * a fresh snapshot if another writer replaced the field first. Reads, counts and enumeration use
 * whichever snapshot is current, and each write costs a copy of every entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FMRTE_CORE.Dyn
{

    /// <summary>
    /// Represents a thread-safe IDictionary<TKey, TValue>.
    /// </summary>
    internal class ThreadSafeDictionary<TKey, TValue> : ICollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Current snapshot. It is volatile so each read sees the latest published reference rather
        /// than a cached one. Writers replace it but never change it in place.
        /// </summary>
        private volatile Dictionary<TKey, TValue> current;

        public ThreadSafeDictionary()
        {
            current = new Dictionary<TKey, TValue>();
        }

        public ThreadSafeDictionary(IDictionary<TKey, TValue> dictionary)
        {
            current = new Dictionary<TKey, TValue>(dictionary);
        }

        public ThreadSafeDictionary(IEqualityComparer<TKey> comparer)
        {
            current = new Dictionary<TKey, TValue>(comparer);
        }

        public ThreadSafeDictionary(IDictionary<TKey, TValue> dictionary,
            IEqualityComparer<TKey> comparer)
        {
            current = new Dictionary<TKey, TValue>(dictionary, comparer);
        }

        public ICollection<TKey> Keys
        {
            get { return current.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return current.Values; }
        }

        public TValue this[TKey key]
        {
            get { return current[key]; }
            set
            {
                Dictionary<TKey, TValue> oldValue, newValue;
                // If CompareExchange finds the field no longer holds oldValue, another writer
                // published first, so the copy is thrown away and rebuilt from the newer snapshot
                // to keep that writer's change.
                do
                {
                    oldValue = current;
                    // The copy keeps the old comparer so a custom key equality carries over to
                    // each snapshot; without it the copy would use the default comparer.
                    newValue = new Dictionary<TKey, TValue>(oldValue, oldValue.Comparer);
                    newValue[key] = value;
                }
                while (Interlocked.CompareExchange(ref current, newValue, oldValue) != oldValue);
            }
        }

        public int Count
        {
            get { return current.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            Dictionary<TKey, TValue> oldValue, newValue;
            do
            {
                oldValue = current;
                // The duplicate check runs again on each retry's snapshot, so a key added by a
                // concurrent writer is caught too, and nothing is copied when it throws.
                if (oldValue.ContainsKey(key))
                    throw new System.ArgumentException(StringResolver.ResolveString(982736112));

                newValue = new Dictionary<TKey, TValue>(oldValue, oldValue.Comparer);
                newValue.Add(key, value);

            }
            while (Interlocked.CompareExchange(ref current, newValue, oldValue) != oldValue);
        }

        public bool ContainsKey(TKey key)
        {
            return current.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            Dictionary<TKey, TValue> oldValue, newValue;
            bool found;
            do
            {
                oldValue = current;
                // A missing key returns false at once, without copying or publishing anything.
                if (!oldValue.ContainsKey(key))
                    return false;

                newValue = new Dictionary<TKey, TValue>(oldValue, oldValue.Comparer);
                found = newValue.Remove(key);

            }
            while (Interlocked.CompareExchange(ref current, newValue, oldValue) != oldValue);

            return found;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return current.TryGetValue(key, out value);
        }

        /// <summary>
        /// Dictionary's own ICollection Add throws on a duplicate key, so this path rejects
        /// duplicates as Add(key, value) does, but only after copying.
        /// </summary>
        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            Dictionary<TKey, TValue> oldValue, newValue;
            do
            {
                oldValue = current;
                newValue = new Dictionary<TKey, TValue>(oldValue, oldValue.Comparer);
                ((ICollection<KeyValuePair<TKey, TValue>>)newValue).Add(item);
            }
            while (Interlocked.CompareExchange(ref current, newValue, oldValue) != oldValue);
        }

        public void Clear()
        {
            // Swaps in an empty dictionary with the same comparer in one assignment, without the
            // compare-exchange loop the other writers use.
            current = new Dictionary<TKey, TValue>(current.Comparer);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return current.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)current).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            Dictionary<TKey, TValue> oldValue, newValue;
            bool found;
            do
            {
                oldValue = current;
                newValue = new Dictionary<TKey, TValue>(oldValue, oldValue.Comparer);
                // Removes the entry only when both key and value match; if nothing matches, the
                // unchanged copy is still published.
                found = ((ICollection<KeyValuePair<TKey, TValue>>)newValue).Remove(item);

            }
            while (Interlocked.CompareExchange(ref current, newValue, oldValue) != oldValue);

            return found;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Enumerates the snapshot that is current at this call, so later writes publish new
            // dictionaries and leave this enumerator alone.
            return current.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return current.GetEnumerator();
        }
    }
}
