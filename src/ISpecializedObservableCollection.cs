namespace Wcct.Infrastructure {
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// A collection that reports its changes; the type the tray's data service takes.
    /// </summary>
    public interface ISpecializedObservableCollection<T> : ICollection<T>, INotifyCollectionChanged {
    }
}
