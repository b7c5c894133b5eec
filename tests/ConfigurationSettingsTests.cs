/*
 * Exercises ConfigurationSettings.Default, the one shared settings object. Values of several types
 * set by key come back with their types, the last write to a key wins, and the file on disk holds
 * the key and value attributes. Reading a missing key, or a value that can't be converted, gives
 * the caller's default, while a type the settings do not support gives default(T).
 */
namespace Wcct.Infrastructure.Tests {
    using System;
    using System.IO;
    using Xunit;

    public class ConfigurationSettingsTests {
        public ConfigurationSettingsTests() {
            // Registers the logger before ConfigurationSettings first logs.
            GC.KeepAlive(RecordingLogger.Instance);
        }

        [Fact]
        public void TypedValuesAreWrittenToTheFileAndReadBack() {
            var settings = ConfigurationSettings.Default;
            settings.SetValueByKey("Count", 42);
            settings.SetValueByKey("Enabled", true);
            settings.SetValueByKey("Ratio", 0.5f);
            settings.SetValueByKey("Scale", 2.25);
            settings.SetValueByKey("Name", "office");
            // Writing a key twice keeps only the second value, both when read back and in the
            // file.
            settings.SetValueByKey("Name", "home");

            Assert.Equal(42, settings.GetValueByKey("Count", 0));
            Assert.True(settings.GetValueByKey("Enabled", false));
            Assert.Equal(0.5f, settings.GetValueByKey("Ratio", 0f));
            Assert.Equal(2.25, settings.GetValueByKey("Scale", 0.0));
            Assert.Equal("home", settings.GetValueByKey("Name", "none"));

            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                + @"\ExampleVendor\WiFiConnectivityConfigurationTool\Wcct.config";
            var text = File.ReadAllText(path);
            Assert.Contains("key=\"Count\" value=\"42\"", text);
            Assert.Contains("key=\"Name\" value=\"home\"", text);
        }

        [Fact]
        public void MissingOrUnconvertibleGivesTheDefaultAndUnsupportedGivesDefaultOfT() {
            var settings = ConfigurationSettings.Default;
            settings.SetValueByKey("NotANumber", "abc");

            Assert.Equal(7, settings.GetValueByKey("Missing", 7));
            Assert.Equal(7, settings.GetValueByKey("NotANumber", 7));
            // This is the same stored string, but long is not a type it converts, so the result is
            // 0 rather than the 7 passed in.
            Assert.Equal(0L, settings.GetValueByKey("NotANumber", 7L));
        }
    }
}
