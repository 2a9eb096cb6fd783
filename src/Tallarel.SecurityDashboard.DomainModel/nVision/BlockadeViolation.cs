/*
 * Records one blocked action with its user, device, registry type and details. It keeps a Date and
 * a separate TimeSpan Time.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Users;
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class BlockadeViolation
    {
        private DateTime _date;
        /// <summary>
        /// The setter marks the value Local with SpecifyKind without shifting it.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public long Id { get; set; }
        
        public User User { get; set; }
        
        public string UserName { get; set; }
        
        public TimeSpan Time { get; set; }
        
        public RegistryType RegistryType { get; set; }
        
        public string Details { get; set; }
        
        public string DeviceName { get; set; }
        
        public string DeviceIp { get; set; }
    }
}
