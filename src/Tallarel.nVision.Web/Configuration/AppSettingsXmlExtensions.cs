/*
 * Adds or updates entries in an in-memory XmlDocument of application configuration: key/value
 * "add" elements under appSettings, and CleanUpConfig elements under CleanUpSection keyed by their
 * Type attribute. Each public entry point finds its section, looks up an existing node by XPath,
 * creates the node only when the lookup returns null, and then sets one attribute. Because lookup
 * comes before creation, calling again with the same name overwrites the value instead of adding a
 * second element. The changes stay in the document object.
 */
namespace Tallarel.nVision.Web.Configuration
{
    using System.Xml;

    internal static class AppSettingsXmlExtensions
    {
        /// <summary>
        /// The name is split on '_', e.g. "CleanUp_Chat_NumberOfDays" gives Type "Chat" and
        /// attribute "NumberOfDays". A name with fewer than three parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void AddOrUpdateCleanUpSetting(this XmlDocument globalConfig, string settingName, string settingValue)
        {
            // When the file has no CleanUpSection, Item(0) is null and the lookup below throws
            // ArgumentNullException.
            var cleanUpConfigNode = globalConfig.GetElementsByTagName("CleanUpSection").Item(0);
            // Index 1 is the Type used for lookup and index 2 is the attribute to write; any parts
            // after the third are ignored, so "CleanUp_Chat_Number_Days" writes attribute
            // "Number".
            var cfgKey = settingName.Split(new char[] { '_' });
            // Matching is by Type only, so "CleanUp_Chat_NumberOfDays" and "CleanUp_Chat_ToRun"
            // update the same element.
            var settingNode = cleanUpConfigNode.GetCleanUpDirectNode(cfgKey[1]);
            if (settingNode == null)
            {
                // The new element is appended to CleanUpConfigsCollection; NumberOfDays and
                // ToRun receive the full setting name and Type receives its second part.
                settingNode = cleanUpConfigNode.AddCleanUpSetting(settingName);
            }

            // For "CleanUp_Chat_NumberOfDays" with "30" on a new element, NumberOfDays first holds
            // the full name and is overwritten here to "30", while ToRun keeps the full name until
            // its own setting is written.
            settingNode.AddOrUpdateCleanupSettingValue(cfgKey[2], settingValue);
        }

        public static void AddOrUpdateSetting(this XmlDocument globalConfig, string settingName, string settingValue)
        {
            // When the file has no appSettings element, Item(0) is null and GetSettingNode throws.
            var appSettings = globalConfig.GetElementsByTagName("appSettings").Item(0);
            // Returns null when no add element carries this key, which sends control to
            // AddSetting.
            var settingNode = appSettings.GetSettingNode(settingName);
            if (settingNode == null)
            {
                settingNode = appSettings.AddSetting(settingName);
            }

            // Sets or overwrites the value attribute, so each key keeps a single add element.
            settingNode.AddOrUpdateSettingValue(settingValue);
        }

        /// <summary>
        /// The XPath is relative to the section node, so only CleanUpConfig elements inside a
        /// direct CleanUpConfigsCollection child are found.
        /// </summary>
        public static XmlNode GetCleanUpDirectNode(this XmlNode cleanUpSection, string settingName)
        {
            if (cleanUpSection == null)
            {
                throw new System.ArgumentNullException(nameof(cleanUpSection));
            }

            if (string.IsNullOrEmpty(settingName))
            {
                throw new System.ArgumentException("SettingName null or empty", nameof(settingName));
            }

            // The name is inserted into the XPath unescaped, so a single quote in it breaks the
            // expression.
            string xPath = string.Format("CleanUpConfigsCollection/CleanUpConfig[@Type='{0}']", settingName);
            // Returns the first match in document order, or null when none exists.
            return cleanUpSection.SelectSingleNode(xPath);
        }

        public static XmlNode GetSettingNode(this XmlNode appSettings, string settingName)
        {
            if (appSettings == null)
            {
                throw new System.ArgumentNullException(nameof(appSettings));
            }

            if (string.IsNullOrEmpty(settingName))
            {
                throw new System.ArgumentException("SettingName null or empty", nameof(settingName));
            }

            // The absolute path only matches when appSettings is the document root, as in a
            // separate appSettings file.
            string xPath = string.Format("/appSettings/add[@key='{0}']", settingName);
            return appSettings.SelectSingleNode(xPath);
        }

        private static XmlNode AddCleanUpSetting(this XmlNode appSettings, string settingName)
        {
            if (appSettings == null)
            {
                throw new System.ArgumentNullException("CleanUpConfig");
            }

            var cleanupElement = appSettings.OwnerDocument.CreateElement("CleanUpConfig");
            // Reuses an existing CleanUpConfigsCollection or appends a new one; AppendChild
            // returns the node it appended, so the first setting added creates the collection.
            var collectionNode = appSettings.SelectSingleNode("CleanUpConfigsCollection")
                ?? appSettings.AppendChild(appSettings.OwnerDocument.CreateElement("CleanUpConfigsCollection"));
            collectionNode.AppendChild(cleanupElement);
            var daysAttribute = appSettings.OwnerDocument.CreateAttribute("NumberOfDays");
            daysAttribute.Value = settingName;
            var torunAttribute = appSettings.OwnerDocument.CreateAttribute("ToRun");
            torunAttribute.Value = settingName;
            var typeAttribute = appSettings.OwnerDocument.CreateAttribute("Type");
            // This Type value is the key GetCleanUpDirectNode matches on, so later calls with the
            // same second part find this element.
            typeAttribute.Value = settingName.Split(new char[] { '_' })[1];
            cleanupElement.Attributes.Append(daysAttribute);
            cleanupElement.Attributes.Append(torunAttribute);
            cleanupElement.Attributes.Append(typeAttribute);

            return cleanupElement;
        }

        private static void AddOrUpdateCleanupSettingValue(this XmlNode settingNode, string settingKey, string value)
        {
            // The attribute indexer returns null when the attribute is absent; the new attribute
            // is then appended after the existing ones.
            var attr = settingNode.Attributes[settingKey];
            if (attr == null)
            {
                attr = settingNode.OwnerDocument.CreateAttribute(settingKey);
                settingNode.Attributes.Append(attr);
            }

            attr.Value = value;
        }

        private static void AddOrUpdateSettingValue(this XmlNode settingNode, string value)
        {
            // Same create-then-set pattern as the clean-up case, fixed to the "value" attribute.
            var attr = settingNode.Attributes["value"];
            if (attr == null)
            {
                attr = settingNode.OwnerDocument.CreateAttribute("value");
                settingNode.Attributes.Append(attr);
            }

            attr.Value = value;
        }

        private static XmlNode AddSetting(this XmlNode appSettings, string settingName)
        {
            if (appSettings == null)
            {
                throw new System.ArgumentNullException(nameof(appSettings));
            }

            // The new element goes last in appSettings and carries only the key;
            // AddOrUpdateSettingValue adds the value afterwards.
            var addElement = appSettings.OwnerDocument.CreateElement("add");
            appSettings.AppendChild(addElement);
            var attr = appSettings.OwnerDocument.CreateAttribute("key");
            attr.Value = settingName;
            addElement.Attributes.Append(attr);

            return addElement;
        }
    }
}
