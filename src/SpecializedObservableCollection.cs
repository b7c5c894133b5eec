/*
 * Adapts ObservableCollection<T> and its read-only wrapper to ISpecializedObservableCollection<T>
 * without adding behavior; the read-only view reflects changes made to the list it wraps.
 */
namespace Wcct.Infrastructure {
    using System.Collections.ObjectModel;

    public class SpecializedObservableCollection<T>
        : ObservableCollection<T>, ISpecializedObservableCollection<T> {
    }

    public class ReadOnlySpecializedObservableCollection<T> : ReadOnlyObservableCollection<T>, ISpecializedObservableCollection<T> {
        public ReadOnlySpecializedObservableCollection(SpecializedObservableCollection<T> list): base(list) {
        }

        public ReadOnlySpecializedObservableCollection(ObservableCollection<T> list): base(list) {
        }
    }
}
