using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;

namespace Tallarel.BusinessView.RestModels.Resources.ActivityExceptions
{
    /// <summary>
    /// Each group carries the user's access to the exception, including whether it is read-only.
    /// </summary>
    public class UserActivityException
    {
        /// <summary>
        /// Application of exception.
        /// </summary>
        public Resources.Applications.Application Application { get; set; }

        /// <summary>
        /// List of groups with user, where application is exception and if its readOnly.
        /// </summary>
        public List<SimpleGroupWithAccess> Groups { get; set; }
    }
}
