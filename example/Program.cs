namespace Wcct.Example {
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Atheros.Toolkit;
    using Atheros.Toolkit.Logging;
    using Wcct.Infrastructure;

    /// <summary>
    /// Does the tray program's part: registers a logger, then uses each part of the library, and
    /// hosts the exe given on the command line, if any, with the remaining arguments.
    /// </summary>
    public static class Program {
        [STAThread]
        public static void Main(string[] args) {
            // Before the library is first used: Logging resolves its logger only once.
            ServiceLocator.Register<ILogger>(new ConsoleLogger());
            UseLibrary(args);
        }

        private static void UseLibrary(string[] args) {
            var runs = ConfigurationSettings.Default.GetValueByKey("RunCount", 0) + 1;
            ConfigurationSettings.Default.SetValueByKey("RunCount", runs);
            Console.WriteLine("Run count: {0}", runs);

            var merged = new MergedSpecializedObservableCollection<string>();
            merged.CollectionChanged += (s, e) => Console.WriteLine("Changed: {0} at {1}", e.Action, e.NewStartingIndex);
            merged.Add("local");
            var other = new SpecializedObservableCollection<string>();
            other.Add("merged 1");
            merged.AddMergedCollection(other);
            other.Add("merged 2");
            Console.WriteLine("Items: {0}", string.Join(", ", merged));
            Console.WriteLine("Indication: {0}", new Indication(IndicationCategory.Information, "Connected", "Signal is strong"));

            if (args.Length > 0) {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var app = new HostedApp("hosted", Path.GetFullPath(args[0]));
                app.Unloaded += (s, e) => {
                    Console.WriteLine("Unloaded");
                    Application.ExitThread();
                };
                app.Run(args.Skip(1).ToArray());
                Application.Run();
            }
        }

        private class ConsoleLogger : ILogger {
            public void Log(Category category, string message) {
                Console.WriteLine("[{0}] {1}", category, message);
            }
        }
    }
}
