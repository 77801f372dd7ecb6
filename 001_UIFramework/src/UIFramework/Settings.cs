/*
 * Encrypts the program's appSettings section on disk on first use and keeps a decrypted, in-memory
 * copy of its key/value pairs for lookups. The static constructor protects the section and saves
 * the file, then reopens it, unprotects it in memory only and caches the settings collection in
 * m_keyValueCollection. GetSettingValue reads from that cache. Each method swallows exceptions and
 * reports failure as false or null.
 */
namespace PrinoVex.UIFramework
{
    using System;
    using System.Configuration;
    using System.Windows.Forms;

    public static class Settings
    {
        public static KeyValueConfigurationCollection m_keyValueCollection;
        #region Constructors

        static Settings()
        {
            m_keyValueCollection = new KeyValueConfigurationCollection();
            // Encryption runs before decryption so the cache ends up holding plain values while
            // the file on disk stays protected.
            encryptConfigSection("appSettings");
            decryptConfigSection("appSettings");
        }

        #endregion

        #region Functions

        public static string GetSettingValue(string keyName)
        {
            string str = null;
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                ConfigurationSection myConfigSection = config.GetSection("appSettings");

                // An empty cache, for example after loading failed, gives null; a missing key
                // makes the collection's indexer return null, and the exception from reading its
                // Value is caught, so that also gives null.
                if (m_keyValueCollection.Count != 0)
                {
                    if (myConfigSection.SectionInformation.IsProtected)
                        myConfigSection.SectionInformation.UnprotectSection();
                    str = m_keyValueCollection[keyName].Value;
                }
            }
            catch (Exception)
            {
            }
            return str;
        }

        public static Boolean encryptConfigSection(string p_strSectName)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false; // Mono's config.Save() empties the file when it protects a section
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                ConfigurationSection myConfigSection = config.GetSection(p_strSectName);
                // An already protected section is left as it is and still counts as success.
                if (!myConfigSection.SectionInformation.IsProtected)
                {
                    
                    // The Windows data protection provider encrypts the section, and ForceSave
                    // makes Save write it even though no setting value changed.
                    myConfigSection.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    myConfigSection.SectionInformation.ForceSave = true;
                    config.Save();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static Boolean decryptConfigSection(string p_strSectName)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                ConfigurationSection myConfigSection = config.GetSection(p_strSectName);
                // Unprotecting without a Save changes only this in-memory Configuration, so the
                // file keeps its encrypted form.
                if (myConfigSection.SectionInformation.IsProtected)
                {
                    myConfigSection.SectionInformation.UnprotectSection();
                }
                // The cache always takes appSettings, whatever section name was passed.
                m_keyValueCollection = config.AppSettings.Settings;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same steps for the config of the given executable path, replacing the shared cache with
        /// that program's settings.
        /// </summary>
        public static Boolean decryptConfigSection(string p_strSectName,string p_strExecutablePath)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(p_strExecutablePath);
                ConfigurationSection myConfigSection = config.GetSection(p_strSectName);
                if (myConfigSection.SectionInformation.IsProtected)
                {
                    myConfigSection.SectionInformation.UnprotectSection();
                }
                m_keyValueCollection = config.AppSettings.Settings;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

    }
}
