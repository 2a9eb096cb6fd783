using System.Collections.Generic;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    /// <summary>
    /// Activity row that also names the groups in which this application is an exception. An empty
    /// list and null are not distinguished here.
    /// </summary>
    public class ApplicationActivityDetailsWithExceptionsGroups : ApplicationActivityDetails
    {
        /// <summary>
        /// List of groups where application is exception.
        /// </summary>
        public List<SimpleGroup> ExceptionGroups { get; set; }
    }
}
