/*
 * Device entity with a display name, IP address, type and importance, linked to its counters,
 * services and map placements. The map links are what DeviceMapIdFilter tests.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class Device : IEntity<int>
    {
        private DateTime _createdDateTime;
        public virtual ICollection<DeviceCounter> Counters { get; set; }

        /// <summary>
        /// The setter labels the value Local through SpecifyKind without converting it.
        /// </summary>
        public DateTime CreatedDateTime
        {
            get { return _createdDateTime; }
            set { _createdDateTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public string DisplayName { get; set; }

        public int Id { get; set; }

        public string Importance { get; set; }

        public string IpAddress { get; set; }

        public virtual ICollection<DeviceOnMap> Maps { get; set; }

        public virtual ICollection<DeviceService> Services { get; set; }

        public string Type { get; set; }
    }
}
