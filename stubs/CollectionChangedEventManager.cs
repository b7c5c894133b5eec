// Stand-in for WindowsBase's weak-event types, which Mono leaves unimplemented: a source's
// CollectionChanged is handed on to each listener added for it, and the listener is held only
// weakly, so the source does not keep it alive.
namespace System.Windows {
    public interface IWeakEventListener {
        bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
    }
}

namespace System.Collections.Specialized {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public static class CollectionChangedEventManager {
        /// <summary>
        /// This stub accepts a null listener, whereas WindowsBase's AddListener throws
        /// ArgumentNullException.
        /// </summary>
        public static void AddListener(INotifyCollectionChanged source, IWeakEventListener listener) {
            var forwarder = new Forwarder(listener);
            lock (_forwarders) {
                _forwarders.GetOrCreateValue(source).Add(forwarder);
            }

            source.CollectionChanged += forwarder.OnCollectionChanged;
        }

        public static void RemoveListener(INotifyCollectionChanged source, IWeakEventListener listener) {
            Forwarder found = null;
            lock (_forwarders) {
                var forwarders = _forwarders.GetOrCreateValue(source);
                found = forwarders.Find(f => f.Listener == listener);
                forwarders.Remove(found);
            }

            if (found != null) {
                source.CollectionChanged -= found.OnCollectionChanged;
            }
        }

        private sealed class Forwarder {
            public Forwarder(IWeakEventListener listener) {
                _listener = new WeakReference<IWeakEventListener>(listener);
            }

            public IWeakEventListener Listener {
                get {
                    IWeakEventListener listener;
                    return _listener.TryGetTarget(out listener) ? listener : null;
                }
            }

            public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
                var listener = Listener;
                if (listener != null) {
                    listener.ReceiveWeakEvent(typeof(CollectionChangedEventManager), sender, e);
                    return;
                }

                // The listener is gone: detach so the source stops calling here.
                RemoveListener((INotifyCollectionChanged)sender, null);
            }

            private readonly WeakReference<IWeakEventListener> _listener;
        }

        private static readonly ConditionalWeakTable<INotifyCollectionChanged, List<Forwarder>> _forwarders =
            new ConditionalWeakTable<INotifyCollectionChanged, List<Forwarder>>();
    }
}
