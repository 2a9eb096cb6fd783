/*
 * Holds one device alert with its importance, status, description, start time and end time.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class AlertsGenerated : IEntity<int>
    {
        private DateTime _endTime;
        private DateTime _starTime;
        
        public string Description { get; set; }

        public virtual Device Device { get; set; }

        /// <summary>
        /// Both time setters only relabel the value as Local through DateTime.SpecifyKind and do
        /// not convert it, so 12:00 UTC is stored as 12:00 Local.
        /// </summary>
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public int Id { get; set; }

        public string Importance { get; set; }

        public DateTime StartTime
        {
            get { return _starTime; }
            set { _starTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public string Status { get; set; }
    }
}
