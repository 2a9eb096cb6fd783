/*
 * Adds a computed flag, true when the role's enum name equals EndUser, ignoring case.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Users.Rest;

public class UserExtended : User
{
    [Required]
    public bool IsFormerAdminOrAgentForParent => UserRole.ToString()
        .Equals("EndUser", StringComparison.InvariantCultureIgnoreCase);
}
