/*
 * The same per-unit totals as UserProductivityInTimeUnit, but each application entry also lists
 * the groups where it is an exception.
 */
using System.Collections.Generic;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    public class UserProductivityDetailsInTimeUnitWithExceptionsDetails : UserProductivityInTimeUnit
    {
        /// <summary>
        /// List of applications.
        /// </summary>
        public List<ApplicationActivityDetailsWithExceptionsGroups> ApplicationActivityDetails { get; set; }
    }
}
