/*
 * Maps one CleanUpConfig element to three required attributes: days to keep, whether to run, and
 * which ConfigType cleanup applies.
 */
using System.Configuration;

namespace Tallarel.Helpdesk.CleanUp.Config
{

    public class CleanUpConfig : ConfigurationElement
    {
        [ConfigurationProperty("NumberOfDays", IsRequired = true)]
        public int NumberOfDays
        {
            get
            {
                // The value goes through its string form; anything int.Parse rejects throws
                // FormatException.
                return int.Parse(this["NumberOfDays"].ToString());
            }
        }

        [ConfigurationProperty("ToRun", IsRequired = true)]
        public bool ToRun
        {
            get
            {
                return bool.Parse(this["ToRun"].ToString());
            }
        }

        [ConfigurationProperty("Type", IsRequired = true)]
        public ConfigType Type
        {
            get
            {
                return (ConfigType)this["Type"];
            }
        }
    }
}
