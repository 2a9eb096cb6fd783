/*
 * Exposes Security Dashboard settings, reading appSettings again on each property access and using
 * defaults for missing keys, and supplies the dashboard's default database schema.
 */
using System.Configuration;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.RestApiHost;

namespace Tallarel.nVision.Web.Configuration.SecurityDashboard
{
    public class SdConfig : ACommonConfig, IEventBusConfig, IDashboardConfig, ISDRestApiHostConfig
    {
        /// <summary>
        /// An empty or missing setting falls back to the built-in list of confusable characters.
        /// </summary>
        public char[] InvalidCharacterForShareLink
        {
            get
            {
                var chars = ConfigurationManager.AppSettings["InvalidCharacterForShareLink"];
                // Each character of the value becomes one entry, with no separators, so "xyz"
                // gives 'x', 'y', 'z'.
                return string.IsNullOrEmpty(chars) ? new[] { 'i', 'I', 'l', 'L', 'o', 'O', '0', '1' } : chars.ToCharArray();
            }
        }

        /// <summary>
        /// Both share-link limits default to 6 characters.
        /// </summary>
        public int MaxLengthShareLink => int.Parse(System.Configuration.ConfigurationManager.AppSettings["MaxLengthShareLink"] ?? "6");

        /// <summary>
        /// Only a missing key uses "6"; an empty or non-numeric value makes int.Parse throw
        /// FormatException.
        /// </summary>
        public int MaxLengthSharePassword => int.Parse(System.Configuration.ConfigurationManager.AppSettings["MaxLengthSharePassword"] ?? "6");
    }

    public class SdRdbmsConfig : RdbmsConfig, IRdbmsConfig
    {
        public string DefaultSchema { get { return Tallarel.SecurityDashboard.DataContext.Config.DefaultSchema; } }
    }
}
