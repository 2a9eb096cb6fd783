/*
 * Records one hardware change on a device, named by device name and IP, with a severity string and
 * a start time.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class HardwareChanges : IEntity<int>
    {
        public string Change { get; set; }
        public string DeviceIp { get; set; }
        public string DeviceName { get; set; }
        public int Id { get; set; }
        public string Severity { get; set; }

        private DateTime _startTime;

        /// <summary>
        /// SpecifyKind only tags the value as Local, so 08:30 stays 08:30.
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }
    }
}
