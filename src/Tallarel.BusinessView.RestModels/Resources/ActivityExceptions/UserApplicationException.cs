using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.RestModels.Resources.ActivityExceptions
{
    /// <summary>
    /// An application and the groups, with supervisors, in which it is an exception.
    /// </summary>
    public class UserApplicationException
    {
        /// <summary>
        /// Application of exception.
        /// </summary>
        [Required]
        public Resources.Applications.Application Application { get; set; }

        /// <summary>
        /// List of groups where application is exception.
        /// </summary>
        [Required]
        public List<SimpleGroupWithSupervisor> Groups { get; set; }
    }
}
