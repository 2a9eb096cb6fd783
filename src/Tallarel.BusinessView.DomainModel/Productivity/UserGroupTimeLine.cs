/*
 * Wraps a list of per-time-unit group productivity records.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    using System.Collections.Generic;

    public class UserGroupTimeLine
    {
        public List<GroupProductivityInTimeUnit> TimeOfUnits { get; set; }
    }
}
