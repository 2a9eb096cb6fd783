/*
 * Records one software action on an application for a device, named by device name and IP, with a
 * severity and a start time.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class SoftwareChanges : IEntity<int>
    {
        private DateTime _startTime;
        public string Action { get; set; }
        public string Application { get; set; }
        public string DeviceIp { get; set; }
        public string DeviceName { get; set; }
        public int Id { get; set; }
        public string Severity { get; set; }

        /// <summary>
        /// SpecifyKind relabels the time as Local without converting it, so each time keeps the
        /// clock value it arrives with.
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }
    }
}
