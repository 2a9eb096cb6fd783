/*
 * One time unit of a user's productivity totals, extended with a list of per-application activity
 * details and exception flags.
 */
using System.Collections.Generic;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    public class UserProductivityDetailsInTimeUnit : UserProductivityInTimeUnit
    {
        /// <summary>
        /// List of applications.
        /// </summary>
        public List<ApplicationActivityDetails> ApplicationActivityDetails { get; set; }
    }
}
