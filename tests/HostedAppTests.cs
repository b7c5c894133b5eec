/*
 * Compiles tiny exes at run time and hosts each one through HostedApp from one WinForms UI thread
 * that every test shares, then waits up to a minute for Unloaded. One test checks that the
 * arguments reach the exe's Main, that it runs in a domain named by HostedApp's first argument,
 * and that a second Run throws. The other checks that an exception in the exe is logged once as an
 * error and the app still unloads.
 */
namespace Wcct.Infrastructure.Tests {
    using System;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Atheros.Toolkit.Logging;
    using Microsoft.CSharp;
    using Xunit;

    public class HostedAppTests {
        public HostedAppTests() {
            _log = RecordingLogger.Instance;
            // Entries is shared by every test class, so it is emptied before each test.
            _log.Entries.Clear();
            _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        [Fact]
        public void RunsTheExeWithItsArgsThenUnloadsAndRunsOnlyOnce() {
            var output = Path.Combine(_dir, "out.txt");
            var app = HostOnMessageLoop(
                "System.IO.File.WriteAllText(a[0], a[1] + \" in \" + System.AppDomain.CurrentDomain.FriendlyName);",
                output, "hello");

            // The exe wrote a[1], which is "hello", followed by its domain's FriendlyName, which
            // is the "hosted" name given to HostedApp.
            Assert.Equal("hello in hosted", File.ReadAllText(output));
            Assert.Throws<InvalidOperationException>(() => app.Run());
        }

        [Fact]
        public void AFailingExeIsLoggedAndStillUnloaded() {
            HostOnMessageLoop("throw new System.Exception(\"boom\");");

            var entry = Assert.Single(_log.Entries, e => e.Item2.StartsWith("HostApp -> RunApp error"));
            Assert.Equal(Category.Error, entry.Item1);
            Assert.Contains("boom", entry.Item2);
        }

        /// <summary>
        /// Compiles an exe whose Main(string[] a) has the given body, and hosts it from the WinForms
        /// message loop, as the tray program does; returns once Unloaded is raised.
        /// </summary>
        private HostedApp HostOnMessageLoop(string mainBody, params string[] args) {
            var exe = Path.Combine(_dir, "Hosted.exe");
            var parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "static class P { static void Main(string[] a) { " + mainBody + " } }");
            Assert.False(compiled.Errors.HasErrors);

            HostedApp app = null;
            var unloaded = new ManualResetEvent(false);
            // Send runs the delegate on the UI thread and waits for it, so Run starts there as it
            // does in the tray program. Unloaded comes later, which is why the test waits on the
            // event.
            MessageLoop.Send(s => {
                app = new HostedApp("hosted", exe);
                app.Unloaded += (o, e) => unloaded.Set();
                app.Run(args);
            }, null);

            Assert.True(unloaded.WaitOne(TimeSpan.FromSeconds(60)), "Unloaded was not raised");
            return app;
        }

        /// <summary>
        /// One UI thread for the whole run, as the tray program has: Mono's WinForms posts to the
        /// first thread that made a WindowsFormsSynchronizationContext.
        /// </summary>
        private static SynchronizationContext StartMessageLoop() {
            SynchronizationContext context = null;
            var ready = new ManualResetEvent(false);
            // The context is made on the UI thread itself, and ready is set only after that, so
            // the caller never returns a null context.
            var ui = new Thread(() => {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.Set();
                Application.Run();
            });
            // The thread is a background thread so that the never-ending Application.Run does not
            // keep the test process alive, and it is STA as WinForms needs.
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            return context;
        }

        /// <summary>
        /// The field is static, so the UI thread starts once, on first use of the class, and every
        /// test posts to it.
        /// </summary>
        private static readonly SynchronizationContext MessageLoop = StartMessageLoop();
        private readonly RecordingLogger _log;
        private readonly string _dir;
    }
}
