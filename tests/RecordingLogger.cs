// Logging resolves its logger once per process, and the recorded entries are shared.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Wcct.Infrastructure.Tests {
    using System;
    using System.Collections.Generic;
    using Atheros.Toolkit;
    using Atheros.Toolkit.Logging;

    /// <summary>
    /// The logger the tray program would register; every test class that reaches Logging takes
    /// Instance first, so it is registered before Logging resolves its logger.
    /// </summary>
    internal class RecordingLogger : ILogger {
        public static readonly RecordingLogger Instance = new RecordingLogger();

        private RecordingLogger() {
            ServiceLocator.Register<ILogger>(this);
        }

        public void Log(Category category, string message) {
            Entries.Add(Tuple.Create(category, message));
        }

        public readonly List<Tuple<Category, string>> Entries = new List<Tuple<Category, string>>();
    }
}
