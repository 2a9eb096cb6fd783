/*
 * Maps a file-size unit suffix to its byte multiplier in powers of 1024, as used by
 * Config.FileMaxSize.
 */
using System.Configuration;

namespace Tallarel.Helpdesk.Configuration
{
    internal static class ConfigUtils
    {
        internal static int ParseUnits(string unitsString)
        {
            // Matching is case-sensitive; "GB" gives 1073741824, which still fits in an int.
            switch (unitsString)
            {
                case "B": return 1;
                case "KB": return 1024;
                case "MB": return 1024*1024;
                case "GB": return 1024 * 1024 * 1024;
                default:
                    throw new ConfigurationErrorsException("Invalid units : " + unitsString);
            }
        }
    }
}
