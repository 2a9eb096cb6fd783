/*
 * User shape with a super admin flag and an optional remote access device.
 */
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Users.Rest;

public class UserFull : User
{
    [Required]
    public bool SuperAdmin { get; set; }

    public Device UserRemoteAccessDevice { get; set; }
}
