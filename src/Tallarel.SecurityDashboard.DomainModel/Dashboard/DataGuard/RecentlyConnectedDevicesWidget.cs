/*
 * Holds the settings of a DataGuard widget for recently connected devices: trust level, filter
 * mode, group and an optional map. The device-type filter is kept as a private comma-separated
 * string of DgDeviceType names and exposed through an unmapped enumerable that joins on write and
 * splits and parses on read.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary>
    /// Represents  recently connected devices widget.
    /// </summary>
    public class RecentlyConnectedDevicesWidget : Widget
    {
        #region Private Properties

        /// <summary>
        /// Backing text such as "UsbStorage,OpticalDrive"; null or empty means no types.
        /// </summary>
        [NonPublicColumn]
        private string DeviceType { get; set; }
        #endregion

        #region Public Properties
        public DeviceTrustLevel DeviceTrustLevel { get; set; }
        public FilterType FilterType { get; set; }
        public string GroupId { get; set; }
        public string GroupType { get; set; }
        [NotMapped]
        public IEnumerable<DgDeviceType> IncludedDeviceTypes
        {
            get
            {
                if (!string.IsNullOrEmpty(DeviceType))
                {
                    // Enum.Parse turns "Floppy,Other" into [Floppy, Other] and throws
                    // ArgumentException on an unknown name. Each read returns a new list.
                    var includedDeviceTypess = DeviceType.Split(
                        ','
                    )
                    .Select(v => (DgDeviceType)Enum.Parse(typeof(DgDeviceType), v))
                    .ToList();

                    return includedDeviceTypess;
                }

                return Enumerable.Empty<DgDeviceType>();
            }
            set
            {
                // Writes names joined by commas. Null stays null, and an empty sequence becomes
                // "", which reads back empty.
                DeviceType = value != null ? string.Join(",", value) : null;
            }
        }
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.DataGuard;
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
