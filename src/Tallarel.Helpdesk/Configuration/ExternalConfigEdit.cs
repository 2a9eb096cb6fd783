/*
 * Reads and writes single settings in the external file named by the entry executable's
 * appSettings file attribute. Get and Set both open the executable's configuration to learn that
 * file name. They then load the file relative to the entry assembly's directory and locate the key
 * through AppSettingsXmlExtensions. Set accepts only whitelisted keys and saves the whole document
 * back to disk.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Tallarel.Helpdesk.Configuration
{
    internal class ExternalConfigEdit
    {
        public void Set(string settingName, string settingValue)
        {
            if (string.IsNullOrWhiteSpace(settingName))
            {
                throw new ArgumentException("Argument null or empty", nameof(settingName));
            }

            // Only the seven keys in _configurableSettings can be written; the lookup is
            // case-sensitive, so "http_host" is rejected.
            if (!_configurableSettings.Contains(settingName))
            {
                throw new InvalidOperationException("This setting is not configurable: " + settingName);
            }
            var configuration = GetAppConfig();
            var configXml = LoadXml(configuration.AppSettings.File);

            configXml.AddOrUpdateSetting(settingName, settingValue);
            // The save path is built the same way as in LoadXml, so the file that was read is the
            // one overwritten.
            configXml.Save(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath), configuration.AppSettings.File));
        }

        public string Get(string settingName)
        {
            // Get has no whitelist check; it returns null when the key or its value attribute is
            // absent.
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("Argument null or empty", nameof(settingName));
            }

            var configuration = GetAppConfig();
            var configXml = LoadXml(configuration.AppSettings.File);

            var node = configXml.GetSettingNode(settingName);
            var valueNode = node?.Attributes?["value"];
            var value = valueNode?.Value;
            return value;
        }

        private XmlDocument LoadXml(string path)
        {
            // CodeBase is a file URI, and Uri.LocalPath turns it into a filesystem path before the
            // directory is taken.
            var location = Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath);
            path = Path.Combine(location, path);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File not found: " + path, path);
            }

            var xml = new XmlDocument();
            xml.Load(path);
            return xml;
        }

        private System.Configuration.Configuration GetAppConfig()
        {
            var executionAssemblyPath = new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath;
            // OpenExeConfiguration runs only when "<exe path>.config" exists; otherwise
            // FileNotFoundException is thrown.
            var configFile = executionAssemblyPath + ".config";
            System.Configuration.Configuration config = null;
            if (File.Exists(configFile))
            {
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }

            return config ?? throw new FileNotFoundException("Config file not found");
        }

        /// <summary>
        /// This whitelist limits which keys Set may write.
        /// </summary>
        private readonly HashSet<string> _configurableSettings = new HashSet<string> {"Http_Host", "Http_Port", "FrontEnd_Endpoint",
        "CourierApi_Endpoint", "Chat_IsEnabled",
        "DB_database", "DB_port"
        };
    }
}
