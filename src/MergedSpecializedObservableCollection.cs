/*
 * Presents its own list followed by any number of merged collections, in the order they were
 * merged, as one observable sequence. It listens to its own list and to every merged collection
 * through CollectionChangedEventManager weak events. Each change is raised again as its own, with
 * indices shifted by the number of items that come before the source collection. Adds go to the
 * own list only, while removals search the own list first and then each merged collection. Merging
 * or unmerging a non-empty collection raises a Reset, because its items appear or vanish all at
 * once.
 */
namespace Wcct.Infrastructure {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;

    public class MergedSpecializedObservableCollection<T> : ISpecializedObservableCollection<T>, ICollection, IWeakEventListener {
        public MergedSpecializedObservableCollection() {
            _list = new SpecializedObservableCollection<T>();
            _mergedCollections = new List<ISpecializedObservableCollection<T>>();
            // The own list's changes arrive through the same weak-event path as merged ones;
            // OnMergedCollectionCollectionChanged tells them apart by sender.
            CollectionChangedEventManager.AddListener(_list, this);
        }

        #region ISpecializedObservableCollection<T>

        public void Add(T item) {
            _list.Add(item);
        }

        /// <summary>
        /// The merged collections are only detached, and their items stay in place. _list.Clear
        /// then raises the Reset that also tells listeners the merged items are gone.
        /// </summary>
        public void Clear() {
            foreach (var collection in _mergedCollections) {
                CollectionChangedEventManager.RemoveListener(collection, this);
            }

            _mergedCollections.Clear();
            _list.Clear();
        }

        public bool Contains(T item) {
            if (_list.Contains(item)) {
                return true;
            }

            foreach (var collection in _mergedCollections) {
                if (collection.Contains(item)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The array needs room for Count items starting at arrayIndex, and items are written in
        /// enumeration order.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex) {
            foreach (var item in this) {
                array[arrayIndex] = item;
                arrayIndex++;
            }
        }

        public int Count {
            get {
                var count = _list.Count;
                foreach (var collection in _mergedCollections) {
                    count += collection.Count;
                }

                return count;
            }
        }

        public bool IsReadOnly {
            get {
                return false;
            }
        }

        /// <summary>
        /// Removes only the first match, checking the own list before the merged collections in
        /// order. A removal from a merged collection returns as that collection's Remove event,
        /// translated by its offset.
        /// </summary>
        public bool Remove(T item) {
            var result = _list.Remove(item);
            if (result == false) {
                foreach (var collection in _mergedCollections) {
                    result = collection.Remove(item);
                    if (result) {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This order defines the indices every translated event uses: own items first, at 0 to
        /// _list.Count - 1, then each merged collection in turn.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            foreach (var item in _list) {
                yield return item;
            }

            foreach (var list in _mergedCollections) {
                foreach (var item in list) {
                    yield return item;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args) {
            var handler = CollectionChanged;
            if (handler != null) {
                handler(this, args);
            }
        }

        /// <summary>
        /// Returning true tells the weak event manager that this listener handled the event.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            if (managerType == typeof(CollectionChangedEventManager)) {
                OnMergedCollectionCollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }

            return false;
        }

        #endregion ISpecializedObservableCollection<T>

        #region public method
        public void AddMergedCollection(ISpecializedObservableCollection<T> list) {
            if (list == null) {
                throw new ArgumentNullException("list");
            }

            // Appended last, so existing indices are unchanged and its items follow those of all
            // earlier collections.
            _mergedCollections.Add(list);
            CollectionChangedEventManager.AddListener(list, this);
            if (list.Count > 0) {
                var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                RaiseCollectionChanged(args);
            }
        }

        public bool RemoveMergedCollection(ISpecializedObservableCollection<T> list) {
            // Only the first matching entry is removed, and the listener is detached only when an
            // entry was found.
            if (_mergedCollections.Remove(list)) {
                CollectionChangedEventManager.RemoveListener(list, this);
                if (list.Count > 0) {
                    var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    RaiseCollectionChanged(args);
                }

                return true;
            }

            return false;
        }
#endregion

        /// <summary>
        /// Example: with an own list of 2 items, merged A with 3 and B with 4, B's offset is 2 + 3
        /// = 5, so B's item at index 1 is index 6 here. Returns -1 when list is not merged.
        /// </summary>
        private int GetMergedCollectionOffset(ISpecializedObservableCollection<T> list) {
            var offset = _list.Count;
            foreach (var collection in _mergedCollections) {
                if (list == collection) {
                    return offset;
                }

                offset += collection.Count;
            }

            return -1;
        }

        private void OnMergedCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Own-list events already carry merged indices, because own items come first.
            if (sender == _list) {
                RaiseCollectionChanged(e);
                return;
            }

            var result = default(NotifyCollectionChangedEventArgs);
            var list = (ISpecializedObservableCollection<T>)sender;
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add: {
                    result = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.NewStartingIndex + this.GetMergedCollectionOffset(list));
                    break;
                }

                case NotifyCollectionChangedAction.Move: {
                    var offset = this.GetMergedCollectionOffset(list);
                    // Both indices shift by the same offset, since a move stays inside one merged
                    // collection.
                    result = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.NewStartingIndex + offset, e.OldStartingIndex + offset);
                    break;
                }

                case NotifyCollectionChangedAction.Remove: {
                    result = new NotifyCollectionChangedEventArgs(e.Action, e.OldItems, e.OldStartingIndex + this.GetMergedCollectionOffset(list));
                    break;
                }

                case NotifyCollectionChangedAction.Replace: {
                    result = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.OldItems, e.NewStartingIndex + this.GetMergedCollectionOffset(list));
                    break;
                }

                // Reset and any other action are passed on as a plain Reset, which carries no
                // indices to translate.
                default: {
                    result = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    break;
                }
            }

            RaiseCollectionChanged(result);
        }

        #region ICollection
        public void CopyTo(Array array, int index) {
            // The cast to T[] throws InvalidCastException for an array of another element type.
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

        #endregion ICollection

        private readonly ISpecializedObservableCollection<T> _list;
        private readonly List<ISpecializedObservableCollection<T>> _mergedCollections;
        private readonly object _syncRoot = new object();
    }
}
