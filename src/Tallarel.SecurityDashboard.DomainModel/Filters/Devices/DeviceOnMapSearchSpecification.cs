/*
 * Holds per-field device search text, which DeviceSearchFilter reads through
 * TextSearchSettings.Fields.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Filters.Devices
{
    public class DeviceOnMapSearchSpecification
    {
        public string DisplayName { get; set; }

        public string Importance { get; set; }

        public string IpAddress { get; set; }

        public string Type { get; set; }
    }
}
