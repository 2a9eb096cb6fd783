/*
 * Finds, adds and updates `<add key="..." value="...">` entries under an appSettings element in an
 * XmlDocument, changing it only in memory. AddOrUpdateSetting takes the first appSettings element,
 * looks the key up with GetSettingNode, creates a keyed add element when none matches, then sets
 * or creates its value attribute. The caller must save the document to make changes persist.
 */
using System;
using System.Xml;

namespace Tallarel.Helpdesk.Configuration
{
    internal static class AppSettingsXmlExtensions 
    {
        public static XmlNode GetSettingNode(this XmlNode appSettings, string settingName)
        {
            if (appSettings == null)
            {
                throw new ArgumentNullException(nameof(appSettings));
            }
            if (string.IsNullOrEmpty(settingName))
            {
                throw new ArgumentException("SettingName null or empty", nameof(settingName));
            }
            // The XPath starts at the document root, so it matches only add elements whose parent
            // is the root element named appSettings, whichever node is passed in.
            var settingNodes = appSettings.SelectNodes("/appSettings/add");
            if (settingNodes == null)
            {
                return null;
            }
            foreach (XmlNode node in settingNodes)
            {
                // Keys compare case-sensitively and the first match wins, so later duplicates of a
                // key are never returned or updated.
                if (node.Attributes?["key"]?.Value == settingName)
                {
                    return node;
                }
            }
            return null;
        }

        public static void AddOrUpdateSetting(this XmlDocument globalConfig, string settingName, string settingValue)
        {
            // Item(0) yields null when no appSettings element exists, and GetSettingNode then
            // throws ArgumentNullException.
            var appSettings = globalConfig.GetElementsByTagName("appSettings").Item(0);
            var node = appSettings.GetSettingNode(settingName);
            if (node == null)
            {
                node = appSettings.AddSetting(settingName);
            }
            node.AddOrUpdateSettingValue(settingValue);
        }

        private static XmlNode AddSetting(this XmlNode appSettings, string settingName)
        {
            if (appSettings == null)
            {
                throw new ArgumentNullException(nameof(appSettings));
            }

            // The new element goes after all existing children and gets only a key attribute; the
            // value attribute is added later by AddOrUpdateSettingValue.
            var newNode = appSettings.OwnerDocument.CreateElement("add");
            appSettings.AppendChild(newNode);
            var keyAttribute = appSettings.OwnerDocument.CreateAttribute("key");
            keyAttribute.Value = settingName;
            newNode.Attributes.Append(keyAttribute);
            return newNode;
        }


        private static void AddOrUpdateSettingValue(this XmlNode settingNode, string value)
        {
            // The indexer returns null when the attribute is absent, which is the cue to create
            // it.
            var valueAttribute = settingNode.Attributes["value"];
            if (valueAttribute == null)
            {
                valueAttribute = settingNode.OwnerDocument.CreateAttribute("value");
                settingNode.Attributes.Append(valueAttribute);
            }
            valueAttribute.Value = value;
        }
    }
}
