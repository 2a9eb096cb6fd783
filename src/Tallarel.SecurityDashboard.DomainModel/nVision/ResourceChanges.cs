/*
 * Holds one resource change alert: its name, type name, description and alert date.
 */
using System;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class ResourceChanges
    {
        private DateTime _alertDate;

        /// <summary>
        /// The setter tags the date Local through SpecifyKind and leaves its value unchanged.
        /// </summary>
        public DateTime AlertDate
        {
            get { return _alertDate; }
            set { _alertDate = DateTime.SpecifyKind(value, DateTimeKind.Local); }
        }

        public string Description { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string TypeName { get; set; }
    }
}
