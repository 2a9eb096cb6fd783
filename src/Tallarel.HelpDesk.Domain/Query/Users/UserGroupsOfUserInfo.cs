/*
 * User shape extended with the user's group names and supervisor; groups are marked required and
 * the supervisor is optional.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Tallarel.HelpDesk.Domain.Query.Users;

public class UserGroupsOfUserInfo : User
{
    public User Supervisor { get; set; }
    [Required]
    public string[] Groups { get; set; }
}
