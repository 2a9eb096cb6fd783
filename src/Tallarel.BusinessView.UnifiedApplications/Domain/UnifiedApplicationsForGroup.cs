/*
 * Carries one application's usage row for a group, the shape that the group filters and orderings
 * query over.
 */
using System;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsForGroup
    {
        public UnifiedApplicationType ApplicationType { get; set; }
        public SimpleCategory Category { get; set; }
        /// <summary>
        /// A null value never falls inside OnlyNewDetectedFilter's range.
        /// </summary>
        public DateTime? FirstTimeDetection { get; set; }
        public string IconHash { get; set; }
        public int Id { get; set; }
        public bool IsExceptionByOtherMembers { get; set; }
        public bool IsExceptionInGroup { get; set; }
        public string Name { get; set; }
        public ProductivityLevel ProductivityLevel { get; set; }
        /// <summary>
        /// A null value drops the row from MinTimeOfActivityFilter.
        /// </summary>
        public int? TimeOfUse { get; set; }
    }
}
