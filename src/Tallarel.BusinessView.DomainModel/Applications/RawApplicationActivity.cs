/*
 * A stored raw activity record for one user: start, length, title, executable version info, icon
 * hash and private flag, plus an action with earlier length and private values.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class RawApplicationActivity: IEntity, IEntity<int>, IActivityApplication
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public DateTime StartOf
        {
            get { return _startOf; }
            set
            {
                // SpecifyKind relabels the value as UTC without shifting its clock time, so a
                // local 10:00 is stored as 10:00 UTC.
                _startOf = DateTime.SpecifyKind(value, DateTimeKind.Utc);
            }
        }

        private DateTime _startOf;
        public TimeSpan Length { get; set; }
        public string Title { get; set; }
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
        public string Company { get; set; }
        public string Description { get; set; }
        public string IconHash { get; set; }
        public bool Private { get; set; }

        public string Action { get; set; }
        public TimeSpan? OldLength { get; set; }
        public bool? OldPrivate { get; set; }
        public Guid? ApplicationActivityId { get; set; }
    }
}
