/*
 * REST shape of a help desk user sent to clients, with identity, role, chat permission, state
 * flags, contact data and any current absence.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Users.Rest;

public class User
{
    [Required]
    public int Id { get; set; }

    [Required]
    public string UserName { get; set; }

    [Required]
    public Core.Domain.Model.Users.Helpdesk.UserRoleHd UserRole { get; set; }

    [Required]
    public bool Activated { get; set; }

    [Required]
    public Core.Domain.Model.Users.ChatPermission ChatPermission { get; set; }

    [Required]
    public bool Deleted { get; set; }

    [Required]
    public bool Enabled { get; set; }

    [Required]
    public string FullName { get; set; }

    /// <summary>
    /// Single address, kept separate from Emails.
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    /// The mapper fills this from the user's additional addresses, as a new array.
    /// </summary>
    [Required]
    public string[] Emails { get; set; }

    public string MobilePhone { get; set; }

    public string PhoneNumber { get; set; }

    public string ThumbnailPhotoHash { get; set; }

    [Required]
    public bool IsImportedFromActiveDirectory { get; set; }

    /// <summary>
    /// Null when the user has no current absence.
    /// </summary>
    public OngoingAbsence OngoingAbsence { get; set; }
}
