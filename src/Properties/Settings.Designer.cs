namespace Wcct.Infrastructure.Properties {
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Runtime.CompilerServices;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [CompilerGenerated]
    internal sealed partial class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
