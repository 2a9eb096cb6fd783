using System.Collections.Generic;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Summary extended with the most used application and the rows split by productivity level.
    /// Each list should hold only rows of its own level; nothing here enforces that.
    /// </summary>
    public class ProductivitySummaryWithApplicationStatistics:ProductivitySummary
    {
        /// <summary>
        /// Most used application in time range.
        /// </summary>
        public Resources.Applications.Application MostUsedApplication { get; set; }

        /// <summary>
        /// List of productive Applications of a user in a given group
        /// </summary>
        public List<ApplicationActivityDetailsWithExceptionsGroups> ProductiveApplications { get; set; }

        /// <summary>
        /// List of neutral Applications of a user in a given group
        /// </summary>
        public List<ApplicationActivityDetailsWithExceptionsGroups> NeutralApplications { get; set; }

        /// <summary>
        /// List of unproductive Applications of a user in a given group
        /// </summary>
        public List<ApplicationActivityDetailsWithExceptionsGroups> UnProductiveApplications { get; set; }
    }
}
