/*
 * Exposes the section whose CleanUpConfigsCollection child holds the cleanup entries; the setter
 * writes the same property the getter reads.
 */
using System.Configuration;

namespace Tallarel.Helpdesk.CleanUp.Config
{
    public class CleanUpSection : ConfigurationSection
    {
        [ConfigurationProperty("CleanUpConfigsCollection")]
        public CleanUpConfigsCollection CleanUpElements
        {
            get
            {
                return ((CleanUpConfigsCollection)(base["CleanUpConfigsCollection"]));
            }
            set
            {
                base["CleanUpConfigsCollection"] = value;
            }
        }
    }
}
