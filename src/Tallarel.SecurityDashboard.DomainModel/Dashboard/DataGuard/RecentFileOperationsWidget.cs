/*
 * Holds the settings of a DataGuard widget for recent file operations: trust level, filter mode,
 * group, an optional map and two enum filters. Each filter is stored as a private comma-separated
 * string of enum names. An unmapped enumerable property writes it with string.Join and reads it
 * back by splitting and parsing.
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
    /// Represents Recent file operations widget.
    /// </summary>
    public class RecentFileOperationsWidget : Widget
    {
        #region Private Properties

        /// <summary>
        /// Backing text for IncludedDeviceTypes, such as "HardDisk,UsbStorage"; null or empty reads
        /// back as no types.
        /// </summary>
        [NonPublicColumn]
        private string DeviceType { get; set; }
        /// <summary>
        /// Backing text for IncludedFileOperations, such as "Created,Moved".
        /// </summary>
        [NonPublicColumn]
        private string FileOperation { get; set; }
        #endregion

        #region Public Properties
        public DeviceTrustLevel DeviceTrustLevel { get; set; }
        public FilterType FilterType { get; set; }
        public string GroupId { get; set; }
        public string GroupType { get; set; }
        /// <summary>
        /// NotMapped keeps Entity Framework from mapping this property. Each read builds a new
        /// list, so editing the returned list stores nothing; assign a whole sequence to change the
        /// filter.
        /// </summary>
        [NotMapped]
        public IEnumerable<DgDeviceType> IncludedDeviceTypes
        {
            get
            {
                if (!string.IsNullOrEmpty(DeviceType))
                {
                    // Each token goes through Enum.Parse, so "HardDisk,Storage" gives [HardDisk,
                    // Storage], and a token that names no member throws ArgumentException.
                    var includedDeviceTypess = DeviceType.Split(
                        ','
                    )
                        .Select(
                            v =>
                                (DgDeviceType)Enum.Parse(
                                    typeof(DgDeviceType), v
                                )
                        )
                        .ToList();

                    return includedDeviceTypess;
                }

                return Enumerable.Empty<DgDeviceType>();
            }
            set
            {
                // string.Join writes each value's name, so [UsbStorage, Floppy] stores
                // "UsbStorage,Floppy". An empty sequence stores "", which the getter treats like
                // null.
                DeviceType = value != null ? string.Join(",", value) : null;
            }
        }

        [NotMapped]
        public IEnumerable<FileOperation> IncludedFileOperations
        {
            get
            {
                if (!string.IsNullOrEmpty(FileOperation))
                {
                    // Same parse as device types: "Created,Modified" gives [Created, Modified].
                    var includedFileOperations = FileOperation.Split(
                        ','
                    )
                        .Select(
                            v =>
                                (FileOperation)Enum.Parse(
                                    typeof(FileOperation), v
                                )
                        )
                        .ToList();

                    return includedFileOperations;
                }

                return Enumerable.Empty<FileOperation>();
            }
            set
            {
                // Null clears the filter. An empty sequence stores "" and also reads back empty.
                FileOperation = value != null ? string.Join(",", value) : null;
            }
        }

        /// <summary>
        /// Nullable, so a widget with no chosen map stores null rather than 0.
        /// </summary>
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.DataGuard;
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
