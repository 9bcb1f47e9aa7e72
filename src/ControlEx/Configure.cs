/*
 * Keeps the program's settings in one shared ConfigureParam read from Config.xml beside the
 * assembly. Instance creates it on first use through Initialize with empty defaults, so a caller
 * wanting other defaults must call Initialize first; a later Initialize replaces the shared
 * object. GetParams hands out that same object, so changes made to it are what SaveConfig writes
 * back.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Zenbenia.ControlEx.Configure
{
    /// <summary>
    /// The program's settings, kept in Config.xml beside the program.
    /// </summary>
    public class ConfigureParam
    {
        public string RecentlyLoginedUserID { get; set; }
        public string ShopName { get; set; }
        public string ShopID { get; set; }
        public bool IsLoginCheckUpdate { get; set; }
        public string WebURL { get; set; }
        public string DelayDay { get; set; }
        public string DefaultSkin { get; set; }
    }

    public class Configure
    {
        private static Configure _instance;
        private ConfigureParam param;

        private Configure(ConfigureParam param)
        {
            this.param = param;
        }

        /// <summary>The settings file beside the program.</summary>
        public static string FileName
        {
            // The path is built from the assembly's location on each read, not from the working
            // directory.
            get { return Path.Combine(Path.GetDirectoryName(typeof(Configure).Assembly.Location), "Config.xml"); }
        }

        public static Configure Instance
        {
            get
            {
                if (_instance == null)
                    Initialize(new ConfigureParam());
                return _instance;
            }
        }

        /// <summary>Loads the settings file; param holds the defaults when there is none.</summary>
        public static void Initialize(ConfigureParam param)
        {
            // A file that exists replaces param wholesale; values absent from the XML get the
            // class defaults, not param's.
            if (File.Exists(FileName))
            {
                using (FileStream stream = File.OpenRead(FileName))
                    param = (ConfigureParam)new XmlSerializer(typeof(ConfigureParam)).Deserialize(stream);
            }
            _instance = new Configure(param);
        }

        public T GetParams<T>()
        {
            // The cast goes through object, so a T other than ConfigureParam or one of its bases
            // throws InvalidCastException.
            return (T)(object)param;
        }

        public bool SaveConfig()
        {
            try
            {
                // File.Create truncates any existing file; IO and access errors give false, and
                // other exceptions propagate.
                using (FileStream stream = File.Create(FileName))
                    new XmlSerializer(typeof(ConfigureParam)).Serialize(stream, param);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
