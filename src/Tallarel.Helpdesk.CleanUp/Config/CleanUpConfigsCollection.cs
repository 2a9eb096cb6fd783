/*
 * Holds the CleanUpConfig elements of the cleanup section, keyed by each element's ConfigType so
 * both index and type-name lookups work.
 */
using System.Configuration;

namespace Tallarel.Helpdesk.CleanUp.Config
{
    [ConfigurationCollection(typeof(CleanUpConfig))]
    public class CleanUpConfigsCollection: ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means entries appear directly as CleanUpConfig elements, with no add,
                // remove or clear tags.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "CleanUpConfig";
            }
        }

        public CleanUpConfig this[int index]
        {
            get
            {
                return base.BaseGet(index) as CleanUpConfig;
            }
            set
            {
                // The setter replaces whatever sits at index, keeping its position.
                if (base.BaseGet(index) != null)
                {
                    base.BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Looks up by the name of the ConfigType value that keys the element.
        /// </summary>
        public new CleanUpConfig this[string typeName]
        {
            get { return (CleanUpConfig)BaseGet(FindKey(typeName)); }
            set
            {
                // Replacement by name removes the old element and appends the new one at the end,
                // so position isn't kept.
                if (BaseGet(FindKey(typeName)) != null)
                {
                    BaseRemoveAt(BaseIndexOf(BaseGet(FindKey(typeName))));
                }
                BaseAdd(value);
            }
        }

        /// <summary>
        /// Keys are ConfigType values, not strings, so a lookup compares each key's ToString:
        /// "Chat" finds ConfigType.Chat. With no match the string itself is returned, which no key
        /// equals, so the getter yields null.
        /// </summary>
        private object FindKey(string typeName)
        {
            foreach (object key in BaseGetAllKeys())
            {
                if (key != null && key.ToString() == typeName)
                {
                    return key;
                }
            }
            return typeName;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CleanUpConfig();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((CleanUpConfig)element).Type;
        }
    }
}
