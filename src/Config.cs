using System;
using System.Xml.Serialization;
using System.IO;

namespace DesktopTweet
{
    /// <summary>
    /// Static class handles creating, reading and modifying the user's settings.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Gets a string of the config file name only.
        /// </summary>
        public static String ConfigFile
        {
            get { return _configFile; }
        }
        /// <summary>
        /// Gets the full file path to the config file.
        /// </summary>
        public static String ConfigFilePath
        {
            get { return Path.Combine(GetAppDataPath(), _configFile); }
        }

        /// <summary>
        /// Gets or sets a bool indicating if this is the first time the program has been run.
        /// </summary>
        /// <remarks>This property will be false after the first time the app runs.</remarks>
        public static Boolean FirstTime
        {
            get { return _firstTime; }
            set { _firstTime = value; }
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        public static Settings AppSettings
        {
            get
            {
                // Settings load lazily on first access and are then cached. A failed load caches
                // the defaults, and a later save writes them over the file.
                if (_settings == null)
                {
                    _settings = LoadSettings();
                }

                return _settings;
            }
        }

        /// <summary>
        /// Gets and creates, if needed, the path to DesktopTweet's
        /// application directory.
        /// </summary>
        /// <returns>Returns the ApplicationData path to DesktopTweet.</returns>
        public static String GetAppDataPath()
        {
            String appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // This creates the folder as a side effect, so even reading ConfigFilePath can create
            // a directory.
            appdataPath = Path.Combine(appdataPath, "DesktopTweet");
            if (!Directory.Exists(appdataPath))
            {
                Directory.CreateDirectory(appdataPath);
            }
            return appdataPath;
        }

        /// <summary>
        /// Loads the settings file with XmlSerializer.
        /// </summary>
        /// <returns>An instance of the user's settings file. If
        /// there is a problem loading the file, then a default file
        /// is loaded.</returns>
        public static Settings LoadSettings()
        {
            XmlSerializer xmlSerial = new XmlSerializer(typeof(Settings));

            // If the app hasn't been run before, then return a stock
            // set of settings.
            if (!File.Exists(ConfigFilePath))
                return new Settings();

            Settings newSettings;
            try
            {
                // The reader is closed even when Deserialize throws.
                using (TextReader tr = new StreamReader(ConfigFilePath))
                    newSettings = (Settings)xmlSerial.Deserialize(tr);
            }
            // If the program couldn't find the file or the XML couldn't load,
            // load the stock set of settings.
            catch (InvalidOperationException) { return new Settings(); }
            catch (DirectoryNotFoundException) { return new Settings(); }
            catch (IOException) { return new Settings(); }

            // Just informs the app that this isn't the first time the app has
            // been loaded.
            _firstTime = false;

            return newSettings;
        }

        /// <summary>
        /// Saves the user's settings.
        /// </summary>
        /// <returns>True on success.</returns>
        public static Boolean SaveSettings()
        {
            XmlSerializer xmlSerial = new XmlSerializer(typeof(Settings));

            TextWriter writer = null;
            try
            {
                writer = new StreamWriter(ConfigFilePath);
                // Reading AppSettings here loads the settings first if nothing has read them yet,
                // so a save can never write null.
                xmlSerial.Serialize(writer, AppSettings);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }

            // Failures reach the caller as exceptions rather than as false, so this method never
            // returns false.
            return true;
        }

        private static String _configFile = "settings.xml";
        private static Boolean _firstTime = true;
        private static Settings _settings = null;
    }
}
