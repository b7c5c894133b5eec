// Stand-in for the outside toolkit's ServiceLocator, which can't be had here: the caller
// registers one instance per type, and GetInstance returns it, or default(T) when none is.
namespace Atheros.Toolkit {
    using System;
    using System.Collections.Generic;

    public static class ServiceLocator {
        public static void Register<T>(T instance) {
            lock (_instances) {
                _instances[typeof(T)] = instance;
            }
        }

        public static T GetInstance<T>() {
            lock (_instances) {
                object instance;
                return _instances.TryGetValue(typeof(T), out instance) ? (T)instance : default(T);
            }
        }

        private static readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
    }
}
