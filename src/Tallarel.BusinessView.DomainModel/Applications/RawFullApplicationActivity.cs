/*
 * The same raw activity fields as a non-entity IActivityApplication, without the action and
 * earlier-value fields.
 */
using System;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class RawFullApplicationActivity: IActivityApplication
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public DateTime StartOf
        {
            get { return _startOf; }
            set
            {
                // As in the entity form, the start is relabelled as UTC, not converted, so its
                // clock time stays unchanged.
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
    }
}
