/*
 * Holds the application's ManagerConfig and fills it from one of two sources: DriverManager.xml
 * beside the running assembly, or the monitoring client's per-user registry keys. SaveSettings
 * writes the same object back to that XML file, so whatever either loader put into Settings is
 * what gets saved. LoadTranslation reads Settings.Language, so it should run after a loader; when
 * no language is set it picks the first available one and stores it back in Settings. The loaders
 * and SaveSettings report failure by returning false rather than throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DriverManager
{
    public class SettingsManager
    {
        public ManagerConfig Settings;

        public SettingsManager()
        {
            // Starts with a local server address and port 30006, while ClearSettings sets the port
            // to 0 and the address to empty.
            Settings = new ManagerConfig();
            Settings.SQLServer = "";
            Settings.SQLUserName = "";
            Settings.SQLPassword = "";
            Settings.ServerPort = 30006;
            Settings.ServerIP = "127.0.0.1";
        }

        public void ClearSettings()
        {
            Settings.SQLServer = "";
            Settings.SQLUserName = "";
            Settings.SQLPassword = "";
            Settings.ServerPort = 0;
            Settings.ServerIP = "";
        }

        /// <summary>
        /// Reads the SQL host, user and password from DBConnection, the server host from
        /// TCPConnection and an optional Language value, all under the client's key in
        /// HKEY_CURRENT_USER. Values go into locals and reach Settings only after all three reads
        /// succeed, so any failure leaves Settings untouched. ServerPort is not read here and keeps
        /// its current value.
        /// </summary>
        public bool LoadSettingsFromMeldenixRegistry()
        {
            string SQLServer = "";
            string SQLUserName = "";
            string SQLPassword = "";
            string ServerIP = "";
            string Language = string.Empty;

            // Load connection settings from registry
            try
            {
                RegistryKey MeldenixRoot = Registry.CurrentUser.OpenSubKey("software");
                RegistryKey ConfigRoot = MeldenixRoot.OpenSubKey("SelviDexClient");
                RegistryKey ConnectionRoot = ConfigRoot.OpenSubKey("DBConnection");

                // A missing key or value makes OpenSubKey or GetValue return null, and the next
                // call throws NullReferenceException, which the catch turns into a logged false.
                SQLServer = ConnectionRoot.GetValue("Host").ToString();
                SQLUserName = ConnectionRoot.GetValue("UserName").ToString();
                // The stored password is Base64 text, decoded to bytes and read as UTF-8; invalid
                // Base64 throws FormatException and lands in the same catch.
                SQLPassword = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(ConnectionRoot.GetValue("Password").ToString()));
                ConnectionRoot.Close(); ConfigRoot.Close(); MeldenixRoot.Close();
            }
            catch (Exception Except)
            {
                ManagerClass.DoLog("Error occured while retrieving database connection " +
                                          "settings from MeldenixMS registry. " + Except.Message);
                return false;
            }

            // Load tcp connection parameters from registry
            try
            {
                RegistryKey MeldenixRoot = Registry.CurrentUser.OpenSubKey("software");
                RegistryKey ConfigRoot = MeldenixRoot.OpenSubKey("SelviDexClient");
                RegistryKey ConnectionRoot = ConfigRoot.OpenSubKey("TCPConnection");

                ServerIP = ConnectionRoot.GetValue("Host").ToString();
                ConnectionRoot.Close(); ConfigRoot.Close(); MeldenixRoot.Close();
            }
            catch (Exception Except)
            {
                ManagerClass.DoLog("Error occured while retrieving TCP server connection " +
                                          "settings from MeldenixMS registry. " + Except.Message);
                return false;
            }

            try
            {
                RegistryKey MeldenixRoot = Registry.CurrentUser.OpenSubKey("software");
                RegistryKey ConfigRoot = MeldenixRoot.OpenSubKey("SelviDexClient");

                // Language is optional: when the value is absent the local stays empty and loading
                // still succeeds.
                if (ConfigRoot.GetValue("Language") != null)
                {
                    Language = ConfigRoot.GetValue("Language").ToString();
                }
                ConfigRoot.Close(); MeldenixRoot.Close();
            }
            catch (Exception Except)
            {
                ManagerClass.DoLog("Error occured while retrieving language settings from MeldenixMS registry. " + Except.Message);
                return false;
            }

            Settings.SQLServer = SQLServer;
            Settings.SQLUserName = SQLUserName;
            Settings.SQLPassword = SQLPassword;
            Settings.ServerIP = ServerIP;
            Settings.Language = Language;
            return true;
        }

        public bool SaveSettings()
        {
            string AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            try
            {
                // The file always sits in the executing assembly's folder and is overwritten on
                // each save.
                string ModulePath = Path.Combine(AssemblyPath, "DriverManager.xml");

                XmlSerializer XMLSerial = new XmlSerializer(typeof(ManagerConfig));
                using (TextWriter FileStream = new StreamWriter(ModulePath))
                    XMLSerial.Serialize(FileStream, Settings);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public bool LoadSettings()
        {
            string AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            try
            {
                ManagerClass.DoLog("Settings path is " + AssemblyPath + "\\DriverManager.xml");

                if (!File.Exists(Path.Combine(AssemblyPath, "DriverManager.xml")))
                {
                    ManagerClass.DoLog("Settings file does not exist.");
                    return false;
                }

                string ModulePath = Path.Combine(AssemblyPath, "DriverManager.xml");

                XmlSerializer XMLSerial = new XmlSerializer(typeof(ManagerConfig));
                // The serializer builds a new ManagerConfig through its constructor and sets only
                // the elements present in the file, so settings missing from the file keep the
                // constructor defaults. On any failure the previous Settings object stays in
                // place.
                using (TextReader FileStream = new StreamReader(ModulePath))
                    Settings = (ManagerConfig)XMLSerial.Deserialize(FileStream);
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        public void LoadTranslation()
        {
            ManagerClass.DoLog("[SETTINGS] Loading translation.");
            Translator.Translation.SetLogger(new Translator.Log(ManagerClass.DoLog));
            Translator.Translation.SetTranslationFile("DriverManager.csv");
            Translator.Translation.SetRelativePath("Language");

            System.Collections.Generic.List<string> languages;
            // An empty Settings.Language selects the first listed language and stores it only if
            // that translation loads; a set language is passed to the loader as is, and its result
            // is not checked.
            if (Translator.Translation.LoadAvailableLanguages(out languages))
            {
                if (string.IsNullOrEmpty(Settings.Language))
                {
                    if (Translator.Translation.LoadTranslationFor(languages[0]))
                    {
                        ManagerClass.DoLog(string.Format("[SETTINGS] Setting language to '{0}' as '{1}' was not found in the language list.",
                                                         languages[0], Settings.Language));
                        Settings.Language = languages[0];
                    }
                }
                else
                {
                    Translator.Translation.LoadTranslationFor(Settings.Language);
                    ManagerClass.DoLog(string.Format("[SETTINGS] Translation loade for '{0}'", Settings.Language));
                }
            }
            else
                ManagerClass.DoLog("[SETTINGS] Translation is not loaded.");
        }
    }
}
