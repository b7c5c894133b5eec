/*
 * Checks that Logging's Error, Info and Warn reach the registered ILogger with the matching
 * Category and the formatted message. A message with no arguments is passed on as is, and calls
 * are dropped when no logger is registered.
 */
namespace Wcct.Infrastructure.Tests {
    using System;
    using Atheros.Toolkit.Logging;
    using Xunit;

    public class LoggingTests {
        public LoggingTests() {
            _log = RecordingLogger.Instance;
            _log.Entries.Clear();
        }

        [Fact]
        public void EachLevelReachesTheRegisteredLoggerFormatted() {
            Logging.Error("{0} failed", "connect");
            Logging.Info("{0} of {1}", 1, 2);
            Logging.Warn("{0}{1}{2}{3}", "a", "b", "c", "d");

            Assert.Equal(new[] {
                Tuple.Create(Category.Error, "connect failed"),
                Tuple.Create(Category.Info, "1 of 2"),
                Tuple.Create(Category.Warn, "abcd"),
            }, _log.Entries);
        }

        [Fact]
        public void MessageWithoutArgumentsIsPassedUnformatted() {
            // string.Format on this text with no arguments would throw, since {0} has nothing to
            // fill it.
            Logging.Info("braces {0} stay");

            Assert.Equal(Tuple.Create(Category.Info, "braces {0} stay"), Assert.Single(_log.Entries));
        }

        [Fact]
        public void WithoutARegisteredLoggerCallsAreDropped() {
            // A fresh domain has no logger registered; formatting this would throw.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            var domain = AppDomain.CreateDomain("no logger", null, setup);
            try {
                // Two placeholders with one argument would throw if formatted, so the test passes
                // only if the call returns quietly.
                domain.DoCallBack(() => Logging.Error("{0} {1}", "only one"));
            }
            finally {
                AppDomain.Unload(domain);
            }
        }

        private readonly RecordingLogger _log;
    }
}
