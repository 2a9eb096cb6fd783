/*
 * Flat device model built from a domain Device: string fields fall back to empty when null, and
 * the importance value is parsed into EventImportance via ParseEnum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.Shared.Extensions;
using Tallarel.SecurityDashboard.Shared.Network;
using Device = Tallarel.SecurityDashboard.DomainModel.nVision.Device;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class DeviceModel
    {
        public DeviceModel()
        {
        }

        /// <summary>
        /// Id is copied as-is and only the three strings get the null-to-empty fallback; Importance
        /// depends entirely on ParseEnum for whatever the device holds.
        /// </summary>
        public DeviceModel(Device device)
        {
            Id = device.Id;
            DisplayName = device.DisplayName ?? string.Empty;
            IpAddress = device.IpAddress ?? string.Empty;
            Type = device.Type ?? string.Empty;
            Importance = device.Importance.ParseEnum<EventImportance>();
        }

        [Required]
        public string DisplayName { get; set; }

        [Required]
        public int Id { get; set; }

        [Required]
        public EventImportance Importance { get; set; }

        [Required]
        public string IpAddress { get; set; }

        [Required]
        public string Type { get; set; }
    }
}
