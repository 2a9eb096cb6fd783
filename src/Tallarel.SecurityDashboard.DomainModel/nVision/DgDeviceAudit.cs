/*
 * Audit row for an action on a DgDevice. It ties the action to a device and a user, with a flag
 * for user-originated actions.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class DgDeviceAudit : IEntity<long>
	{
        private DateTime _dateTime;

        public string Action { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Only DateTime is relabelled Local through SpecifyKind; Date keeps whatever Kind it is
        /// given.
        /// </summary>
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public virtual Device Device { get; set; }

        public virtual DgDevice DgDevice { get; set; }

        public long Id { get; set; }

        public TimeSpan Time { get; set; }

        public virtual User User { get; set; }

        public bool UserOriginated { get; set; }
	 }
}
