/*
 * Reads and rewrites single settings in the application's configuration files as raw XML on disk.
 * Get and Set locate the exe's .config through GetAppConfig, then use LoadXml to load either its
 * external appSettings file or the main file, both resolved against the entry assembly's folder.
 * Set accepts only a fixed list of names, encrypts database values and drops the stored connection
 * strings when one of them changes. Every write goes through SaveConfig, which puts a validated
 * copy in place of the old file.
 */
namespace Tallarel.nVision.Web.Configuration
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using Tallarel.Core.DataContext;

    internal class ExternalConfigEdit
    {
        /// <summary>
        /// This is the whitelist for Set, and any name not listed, including one that differs only
        /// in case, is rejected.
        /// </summary>
        private bool IsConfigurable(string settingName)
        {
            switch (settingName)
            {
                case "Http_Host_Web":
                case "Http_Port_Web":
                case "EnableOpenAPI":
                case "Http_EnableCorsOnRestApi":
                case "FrontEnd_Endpoint":
                case "CourierApi_Endpoint":
                case "Chat_IsEnabled":
                case "DB_database":
                case "DB_password":
                case "DB_server":
                case "DB_port":
                case "DB_user_name":
                case "IgnoreDotsInIncomingEmails":
                case "CleanUp_Chat_NumberOfDays":
                case "CleanUp_Chat_ToRun":
                case "Service_NVisionActiveModules":
                case "Service_ConnectProMode":
                case "Language":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// All five names are also in the configurable list, and their values are stored encrypted,
        /// matching the Decrypt calls in RdbmsConfig.
        /// </summary>
        private bool IsDBSecret(string settingName)
        {
            if (settingName == "DB_database"
                || settingName == "DB_server"
                || settingName == "DB_password"
                || settingName == "DB_port"
                || settingName == "DB_user_name")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the external appSettings file straight from disk, so a value written by Set is
        /// seen at once. An absent setting, or one without a value attribute, gives null, and no
        /// whitelist applies here.
        /// </summary>
        public string Get(string settingName)
        {
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("Argument null or empty", nameof(settingName));
            }

            var configuration = GetAppConfig();
            var node = LoadXml(configuration.AppSettings.File).GetSettingNode(settingName);
            var value = node?.Attributes?["value"];
            if (value == null)
            {
                return null;
            }

            return value.Value;
        }

        public void Set(string settingName, string settingValue)
        {
            if (string.IsNullOrWhiteSpace(settingName))
            {
                throw new ArgumentException("Argument null or empty", nameof(settingName));
            }

            // This is checked before encryption, so a rejected name leaves every file untouched.
            if (!IsConfigurable(settingName))
            {
                throw new InvalidOperationException("This setting is not configurable: " + settingName);
            }

            var removeConnectionString = false;

            if (IsDBSecret(settingName))
            {
                settingValue = settingValue.Encrypt();
                removeConnectionString = true;
            }

            var configuration = GetAppConfig();
            var appConfig = LoadXml(configuration.AppSettings.File);
            // Both files are loaded up front because a database setting changes both: the value
            // goes to the appSettings file and the connection strings are removed from the main
            // file.
            var globalConfig = LoadXml(configuration.FilePath);
            // Names containing CleanUp, e.g. CleanUp_Chat_ToRun, go to the main config file rather
            // than the appSettings file.
            if (settingName.Contains("CleanUp"))
            {
                globalConfig.AddOrUpdateCleanUpSetting(settingName, settingValue);
                SaveConfig(globalConfig, configuration.FilePath);
            }
            else
            {
                appConfig.AddOrUpdateSetting(settingName, settingValue);
                SaveConfig(appConfig, configuration.AppSettings.File);
            }

            if (removeConnectionString)
            {
                // Emptied in the XML like the settings above: Mono cannot Save a configuration
                // whose appSettings are kept in a file of their own.
                var connectionStrings = globalConfig.SelectNodes("/configuration/connectionStrings/add");
                // Once the connection strings are removed, later database changes find no entries
                // and skip the extra save.
                if (connectionStrings.Count > 0)
                {
                    foreach (XmlNode connectionString in connectionStrings)
                    {
                        connectionString.ParentNode.RemoveChild(connectionString);
                    }
                    SaveConfig(globalConfig, configuration.FilePath);
                }
            }
        }

        /// <summary>
        /// Throws FileNotFoundException when no &lt;exe&gt;.config sits beside the entry assembly,
        /// so Get and Set fail before touching any file.
        /// </summary>
        private Configuration GetAppConfig()
        {
            var uri = new Uri(Assembly.GetEntryAssembly().CodeBase);
            string fileName = uri.LocalPath + ".config";

            Configuration configuration = null;
            if (File.Exists(fileName))
            {
                configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }

            if (configuration == null)
            {
                throw new FileNotFoundException("Config file not found");
            }

            return configuration;
        }

        /// <summary>
        /// Only XmlException counts as invalid, and an I/O error while reading propagates to the
        /// caller.
        /// </summary>
        private bool IsValidXmlFile(string file)
        {
            try
            {
                System.Xml.Linq.XElement.Load(file);
                return true;
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Path.Combine keeps a rooted path unchanged, so the absolute configuration.FilePath and a
        /// relative appSettings file both resolve correctly.
        /// </summary>
        private XmlDocument LoadXml(string path)
        {
            var uri = new Uri(Assembly.GetEntryAssembly().CodeBase);
            path = Path.Combine(Path.GetDirectoryName(uri.LocalPath), path);

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File not found: " + path, path);
            }

            XmlDocument document = new XmlDocument();
            document.Load(path);
            return document;
        }

        private void SaveConfig(XmlDocument externalConfig, string configFilePath)
        {
            // A relative path is the one LoadXml read, beside the exe, whatever the working folder.
            configFilePath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath), configFilePath);
            // For Global.config the copy is written as Global.config.new and checked before the
            // live file is touched.
            string newFilePath = configFilePath + ".new";

            using (var newFileStream = new FileStream(newFilePath, FileMode.Create))
            {
                externalConfig.Save(newFileStream);
                // Flush(true) pushes the bytes to disk, so the validity check and the move see the
                // complete file.
                newFileStream.Flush(true);
            }

            if (!IsValidXmlFile(newFilePath))
            {
                throw new InvalidOperationException("New Global.config is invalid after save. Configuration has no changed.");
            }

            // The catches below wrap only I/O and permission failures, and the
            // InvalidOperationException thrown inside passes through unchanged.
            try
            {
                // The original is renamed with a random suffix, e.g. Global.config.abcd1234.xyz,
                // so it can be restored if the moved file fails to parse.
                string oldPath = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", configFilePath, Path.GetRandomFileName());
                File.Move(configFilePath, oldPath);
                File.Move(newFilePath, configFilePath);

                if (!IsValidXmlFile(configFilePath))
                {
                    File.Copy(oldPath, configFilePath, true);
                    throw new InvalidOperationException("New Global.config is invalid after save. Check configuration file.");
                }

                File.Delete(oldPath);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new InvalidOperationException("Unauthorized access exception to Global.config", e);
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Cannot change Global.config", e);
            }
        }
    }
}
