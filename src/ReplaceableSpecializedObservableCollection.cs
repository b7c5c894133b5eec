/*
 * Keeps its items in a Collection<T> and raises CollectionChanged by hand for each change,
 * reporting an index for Add and Remove. Replace and Clear build a new inner collection instead of
 * editing the old one, so a Replace event can carry the old and new lists together. The
 * ICollection members let it stand where a non-generic collection is expected.
 */
namespace Wcct.Infrastructure {
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// Collection whose whole contents can be swapped in one Replace notification, or one Reset
    /// when the length changes.
    /// </summary>
    public class ReplaceableSpecializedObservableCollection<T> : ISpecializedObservableCollection<T>, ICollection {

        public void Add(T item) {
            _list.Add(item);
            // The new item is last, so its index is the new Count minus one: adding to 3 items
            // reports index 3.
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _list.Count - 1);
            RaiseCollectionChanged(args);
        }

        public void Clear() {
            // An empty collection raises nothing, so listeners see no Reset when nothing changes.
            if (_list.Count > 0) {
                var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                // A new instance is swapped in, so an enumeration already under way continues over
                // the old items.
                _list = new Collection<T>();
                RaiseCollectionChanged(args);
            }
        }

        public bool Contains(T item) {
            return _list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex) {
            _list.CopyTo(array, arrayIndex);
        }

        public int Count {
            get {
                return _list.Count;
            }
        }

        public bool IsReadOnly {
            get {
                return false;
            }
        }

        public bool Remove(T item) {
            // Only the first equal item is removed, and its index is taken before RemoveAt so that
            // the Remove event reports where the item was.
            var index = _list.IndexOf(item);
            if (index < 0) {
                return false;
            }

            _list.RemoveAt(index);
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index);
            RaiseCollectionChanged(args);
            return true;
        }

        public IEnumerator<T> GetEnumerator() {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e) {
            var handler = CollectionChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        public void CopyTo(Array array, int index) {
            CopyTo((T[])array, index);
        }

        public bool IsSynchronized {
            get {
                return true;
            }
        }

        public object SyncRoot {
            get {
                return _syncRoot;
            }
        }

        /// <summary>
        /// A null argument acts as Clear. Example: replacing [a, b] with [c, d] raises Replace,
        /// while replacing it with [c] raises Reset. Replacing an empty list with an empty sequence
        /// raises a Replace that has no items.
        /// </summary>
        public void Replace(IEnumerable<T> items) {
            if (items == null) {
                Clear();
                return;
            }

            var oldItems = _list;
            _list = new Collection<T>();
            foreach (var item in items) {
                _list.Add(item);
            }

            // Both item lists start at index 0; lists of different lengths are a Reset, since a
            // Replace keeps the count.
            var e = _list.Count == oldItems.Count
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, _list, oldItems, 0)
                : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            RaiseCollectionChanged(e);
        }

        private Collection<T> _list = new Collection<T>();
        private readonly object _syncRoot = new object();
    }
}
