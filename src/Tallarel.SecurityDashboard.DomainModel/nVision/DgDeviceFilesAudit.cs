/*
 * Audit row for a file action on a DgDevice, with a directory flag, the device, the user and
 * whether the user started it.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DgDeviceFilesAudit : IEntity<long>
	{
        private DateTime _dateTime;

        public string Action { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// The setter relabels the value as Local without conversion, while Date and Time are
        /// stored as given.
        /// </summary>
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public bool IsDir { get; set; }

        public virtual Device Device { get; set; }

        public virtual DgDevice DgDevice { get; set; }

        public long Id { get; set; }

        public TimeSpan Time { get; set; }

        public virtual User User { get; set; }

        public bool UserOriginated { get; set; }
	}
}
