/*
 * Routes Error, Info and Warn messages to one ILogger, which the static constructor fetches from
 * the service locator on first use of the class. Each level has a plain-message overload that
 * passes the text unformatted, so braces in it need no escaping. It also has formatted overloads
 * that build the text with String.Format; the fixed one-to-three argument forms avoid allocating a
 * params array. When the locator returns null, every call is dropped.
 */
namespace Wcct.Infrastructure {
    using System;
    using Atheros.Toolkit;
    using Atheros.Toolkit.Logging;

    public static class Logging {
        static Logging() {
            // Resolved only once, so a logger registered after this runs is never picked up.
            _logger = ServiceLocator.GetInstance<ILogger>();
        }

        public static void Error(string format, params object[] args) {
            Log(Category.Error, format, args);
        }

        public static void Error(string message) {
            Log(Category.Error, message);
        }

        public static void Error(string format, object arg0) {
            Log(Category.Error, format, arg0);
        }

        public static void Error(string format, object arg0, object arg1) {
            Log(Category.Error, format, arg0, arg1);
        }

        public static void Error(string format, object arg0, object arg1, object arg2) {
            Log(Category.Error, format, arg0, arg1, arg2);
        }

        /// <summary>
        /// A call with a single string argument binds to the plain-message overload, not to this
        /// one.
        /// </summary>
        public static void Info(string format, params object[] args) {
            Log(Category.Info, format, args);
        }

        public static void Info(string message) {
            Log(Category.Info, message);
        }

        public static void Info(string format, object arg0) {
            Log(Category.Info, format, arg0);
        }

        public static void Info(string format, object arg0, object arg1) {
            Log(Category.Info, format, arg0, arg1);
        }

        public static void Info(string format, object arg0, object arg1, object arg2) {
            Log(Category.Info, format, arg0, arg1, arg2);
        }

        public static void Warn(string format, params object[] args) {
            Log(Category.Warn, format, args);
        }

        public static void Warn(string message) {
            Log(Category.Warn, message);
        }

        public static void Warn(string format, object arg0) {
            Log(Category.Warn, format, arg0);
        }

        public static void Warn(string format, object arg0, object arg1) {
            Log(Category.Warn, format, arg0, arg1);
        }

        public static void Warn(string format, object arg0, object arg1, object arg2) {
            Log(Category.Warn, format, arg0, arg1, arg2);
        }

        private static void Log(Category category, string format, params object[] args) {
            if (_logger != null) {
                // String.Format throws FormatException when a placeholder has no matching
                // argument, for example "{1}" with one argument.
                _logger.Log(category, String.Format(format, args));
            }
        }

        private static void Log(Category category, string message) {
            if (_logger != null) {
                _logger.Log(category, message);
            }
        }

        private static void Log(Category category, string format, object arg0) {
            if (_logger != null) {
                _logger.Log(category, String.Format(format, arg0));
            }
        }

        private static void Log(Category category, string format, object arg0, object arg1) {
            if (_logger != null) {
                _logger.Log(category, String.Format(format, arg0, arg1));
            }
        }

        private static void Log(Category category, string format, object arg0, object arg1, object arg2) {
            if (_logger != null) {
                _logger.Log(category, String.Format(format, arg0, arg1, arg2));
            }
        }

        private static readonly ILogger _logger;
    }
}
