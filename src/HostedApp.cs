/*
 * Loads an executable into a separate application domain, runs it on its own thread, and unloads
 * that domain when it ends. The constructor captures the caller's SynchronizationContext and sets
 * up the domain. Run starts an STA thread that executes the assembly; when execution returns or
 * throws, that thread posts Shutdown back to the captured context. Shutdown unloads the domain and
 * raises Unloaded, retrying once if the unload fails. The constructor must run on a thread whose
 * SynchronizationContext.Current is set, because every post goes through it.
 */
namespace Wcct.Infrastructure {
    using System;
    using System.IO;
    using System.Threading;

    public class HostedApp {
        public HostedApp(string friendlyName, string filePath) {
            if (filePath == null) {
                throw new ArgumentNullException("filePath");
            }

            _synchronizationContext = SynchronizationContext.Current;
            _friendlyName = friendlyName;
            _filePath = filePath;

            var dir = Path.GetDirectoryName(filePath);
            var setup = new AppDomainSetup();
            // Using the executable's folder as both base and probing path lets the hosted program
            // resolve the assemblies that sit beside it.
            setup.ApplicationBase = dir;
            setup.PrivateBinPath = dir;
            var exeName = Path.GetFileName(filePath);
            setup.ApplicationName = exeName;

            // The program's own name.exe.config file is used only if it exists.
            var configPath = filePath + ".config";
            if (File.Exists(configPath)) {
                setup.ConfigurationFile = configPath;
            }

            setup.ShadowCopyFiles = "false";
            // Mono's AppDomainSetup has no SandboxInterop, so it is set only where it exists.
            var sandboxInterop = typeof(AppDomainSetup).GetProperty("SandboxInterop");
            if (sandboxInterop != null) {
                sandboxInterop.SetValue(setup, true, null);
            }

            _domain = AppDomain.CreateDomain(friendlyName, null, setup);
        }

        public event EventHandler Unloaded;

        public void Run() {
            Run(null);
        }

        public void Run(string[] args) {
            if (_thread != null) {
                throw new InvalidOperationException("The application has been run already.");
            }

            // STA is the apartment that UI frameworks require on the thread that hosts their
            // windows.
            var thread = new Thread(RunApp);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(args);

            // _thread is set only after Start, and it is also the guard that lets Run be called
            // just once.
            _thread = thread;
        }

        public Thread MainThread {
            get {
                return _thread;
            }
        }

        private void RunApp(object args) {
            try {
                _domain.ExecuteAssembly(_filePath, null, args as string[]);
            }
            catch (Exception ex) {
                Logging.Error("HostApp -> RunApp error: {0}", ex);
            }

            // This runs whether the program ended normally or threw, so the domain is unloaded in
            // both cases.
            _synchronizationContext.Post(s => Shutdown(true), null);
        }

        private void Shutdown(bool retry) {
            try {
                AppDomain.Unload(_domain);
                var unloaded = Unloaded;
                if (unloaded != null) {
                    unloaded(this, EventArgs.Empty);
                }
            }
            catch (CannotUnloadAppDomainException ex) {
                Logging.Error("HostApp -> Shutdown error: {0}", ex);
                if (retry) {
                    Logging.Warn("HostApp -> Shutdown again...", ex);

                    // The second attempt passes false, so a second failure is rethrown on the
                    // context's thread instead of being retried again.
                    _synchronizationContext.Post(s => Shutdown(false), null);
                }
                else {
                    throw;
                }
            }
        }

        private readonly SynchronizationContext _synchronizationContext;
        private readonly string _friendlyName;
        private readonly string _filePath;
        private readonly AppDomain _domain;
        private Thread _thread;
    }
}
