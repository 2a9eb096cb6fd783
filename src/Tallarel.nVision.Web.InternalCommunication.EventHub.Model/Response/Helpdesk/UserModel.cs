/*
 * User snapshot for responses; the parameterless constructor allows creating an empty instance,
 * while the User constructor copies identity fields and turns null strings into empty strings, so
 * those required strings are not null on that path.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.ComponentModel.DataAnnotations;
using System.Linq;

using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.SecurityDashboard.DomainModel.Users;

public class UserModel
{
    public UserModel()
    {
        // Empty default constructor for API Specification
    }

    /// <summary>
    /// A null user throws on the first member access, before any field is set.
    /// </summary>
    public UserModel(User user)
    {
        Id = user.Id;
        Email = user.Email ?? string.Empty;
        // ToArray takes a snapshot of the additional emails at construction time.
        Emails = user.ListAdditionalEmails().ToArray();
        FullName = user.FullName ?? string.Empty;
        UserName = user.UserName ?? string.Empty;
        Deleted = user.Deleted;
    }

    [Required]
    public bool Deleted { get; set; }

    [Required]
    public string Email { get; set; }

    [Required]
    public string[] Emails { get; set; }

    [Required]
    public string FullName { get; set; }

    [Required]
    public int Id { get; set; }

    [Required]
    public string UserName { get; set; }
}
