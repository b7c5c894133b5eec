/*
 * Holds one process-wide store of string settings, kept in an XML configuration file under the
 * user's local application-data folder. The private constructor runs once, from the static field
 * initializer, and opens that file through ConfigurationManager, keeping its appSettings
 * collection. GetValueByKey reads a value and converts it, and SetValueByKey writes a value and
 * saves the file straight away. Both hold the same static lock, so a read never overlaps a save.
 */
namespace Wcct.Infrastructure {
    using System;
    using System.Configuration;
    using System.IO;

    public class ConfigurationSettings {
        /// <summary>
        /// Built when the type is first used, so the file is already open by the time any caller
        /// reaches Default.
        /// </summary>
        private static ConfigurationSettings defaultInstance = new ConfigurationSettings();
        private static Object lockObj = new Object();
        private ConfigurationSettings() {
            Logging.Info("Enter ConfigurationSettings");
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            string configPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The path is joined with a literal backslash, so it follows the Windows folder
            // layout.
            configPath += @"\ExampleVendor\WiFiConnectivityConfigurationTool\Wcct.config";            
            fileMap.ExeConfigFilename = configPath;

            try {
                // OpenMappedExeConfiguration does not need the file to exist; a missing file gives
                // an empty configuration, and the first Save creates the file.
                this.externalConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            catch (Exception e) {
                Logging.Info("ConfigurationSettings exception=" + e.Message);
                // A file that fails to load, such as one with malformed XML, is deleted and opened
                // again as empty. Every stored setting is lost, and callers then get their
                // defaults.
                if (File.Exists(configPath)) {
                    Logging.Info("ConfigurationSettings exception and file exist=" + configPath);
                    File.Delete(configPath);
                    this.externalConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                }
            }            
            collections = this.externalConfig.AppSettings.Settings;

            Logging.Info("ConfigurationSettings path = " + configPath);
        }

        private readonly System.Configuration.Configuration externalConfig;

        private KeyValueConfigurationCollection collections;

        public static ConfigurationSettings Default {
            get {
                return defaultInstance;
            }
        }


        /// <summary>
        /// Only int, bool, float, double and string are handled; for any other T the method logs
        /// and returns default(T), not defaultVal. Example: a stored "3" read as int gives 3, while
        /// "abc" makes Convert.ToInt32 throw and gives defaultVal. Numbers are parsed with the
        /// current culture.
        /// </summary>
        public T GetValueByKey<T>(string key, T defaultVal) {
            T t = default(T);
            Type type = typeof(T);
            object result = null;

            lock (lockObj) {
                // The collection's indexer returns null for a missing key instead of throwing.
                KeyValueConfigurationElement value = collections[key];
                // defaultVal applies when the key is missing or its stored value fails to convert.
                if (value != null) {
                    try {
                        if (type == typeof(int)) {
                            result = Convert.ToInt32(value.Value);
                        }
                        else if (type == typeof(bool)) {
                            result = Convert.ToBoolean(value.Value);
                        }
                        else if (type == typeof(float)) {
                            result = Convert.ToSingle(value.Value);
                        }
                        else if (type == typeof(double)) {
                            result = Convert.ToDouble(value.Value);
                        }
                        else if (type == typeof(string)) {
                            result = value.Value;
                        }
                        else {
                            Logging.Info("GetValueByKey dose not support your type now, type = " + type.ToString());
                        }

                        if (result != null) {
                            // The unboxing cast matches exactly, because each branch above boxed a
                            // value of type T itself.
                            t = (T)result;
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Info("GetValueByKey exception =" + e.Message);
                        t = defaultVal;
                    }
                }
                else {
                    t = defaultVal;
                }
            }

            
            return t;
        }

        /// <summary>
        /// Stores val as text: a string as it is, any other type through ToString. For example,
        /// true is stored as "True", which Convert.ToBoolean reads back.
        /// </summary>
        public void SetValueByKey<T>(string key, T val) {
            Type type = typeof(T);

            lock (lockObj) {
                KeyValueConfigurationElement value = collections[key];
                if (value == null) {
                    // 不存在则添加
                    if (type == typeof(string)) {
                        collections.Add(key, val as string);
                    }
                    else {
                        collections.Add(key, val.ToString());
                    }
                }
                else {
                    if (type == typeof(string)) {
                        value.Value = val as string;
                    }
                    else {
                        value.Value = val.ToString();
                    }
                }

                // The save runs inside the lock on every call, so each change is written to the
                // file before the next read or write starts.
                this.externalConfig.Save(ConfigurationSaveMode.Modified);
            }
        }
    }
}
