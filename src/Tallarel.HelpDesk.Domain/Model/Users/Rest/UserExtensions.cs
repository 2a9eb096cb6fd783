/*
 * Converts domain users and their ongoing absences into REST shapes, and copies a REST user into
 * the extended shape. Each converter returns null for null input. The user mapper is generic, so
 * every subtype with a parameterless constructor gets the same field copy. The absence mapper
 * calls the plain user mapper for the replacement, which maps that user's own absence in turn, so
 * a chain of replacements is followed until one user has none.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using System.Linq;

namespace Tallarel.HelpDesk.Domain.Model.Users.Rest;

public static class UserExtensions
{
    /// <summary>
    /// TUser is built with new(), so only the base User fields are filled; extra subtype members
    /// keep their defaults.
    /// </summary>
    public static TUser? ToRest<TUser>(this Helpdesk.DomainModel.Users.User? presentable) where TUser : User, new()
    {
        if (presentable == null)
        {
            return null;
        }

        // Deleted is true when the user is either deleted or merged; for example, Deleted false
        // with Merged true gives true.
        return new TUser
        {
            Activated = presentable.Activated,
            Enabled = presentable.Enabled,
            FullName = presentable.FullName,
            Id = presentable.Id,
            UserName = presentable.UserName,
            ThumbnailPhotoHash = presentable.ThumbnailPhotoHash,
            Email = presentable.Email,
            Emails = presentable.ListAdditionalEmails().ToArray(),
            PhoneNumber = presentable.PhoneNumber,
            MobilePhone = presentable.MobilePhone,
            UserRole = presentable.UserRoleHd,
            IsImportedFromActiveDirectory = presentable.IsImportedFromActiveDirectory,
            Deleted = presentable.Deleted || presentable.Merged,
            OngoingAbsence = presentable.OngoingAbsence.ToRest(),
            ChatPermission = presentable.ChatPermission
        };
    }

    /// <summary>
    /// Shortcut that produces the base User shape.
    /// </summary>
    public static User? ToRest(this Helpdesk.DomainModel.Users.User? presentable)
    {
        return presentable.ToRest<User>();
    }

    /// <summary>
    /// The absence id is turned into a string, and the dates are copied unchanged.
    /// </summary>
    public static OngoingAbsence? ToRest(this Helpdesk.DomainModel.Absences.OngoingAbsence? userReplacement)
    {
        if (userReplacement == null)
        {
            return null;
        }

        // The replacement comes from the plain user mapper, which returns null for a null user;
        // the ! only silences the nullable warning.
        return new OngoingAbsence
        {
            AbsenceId = userReplacement.AbsenceId.ToString(),
            AbsenceEndDate = userReplacement.AbsenceEndDate,
            AbsenceStartDate = userReplacement.AbsenceStartDate,
            Replacement = userReplacement.ReplacementUser.ToRest()!
        };
    }

    /// <summary>
    /// Shallow copy: Emails and OngoingAbsence keep the source's references, so a change to them
    /// shows in both objects.
    /// </summary>
    public static UserExtended? AsUserExtended(this User? u)
    {
        if (u is null)
        {
            return null;
        }

        return new UserExtended
        {
            Activated = u.Activated,
            Enabled = u.Enabled,
            FullName = u.FullName,
            Id = u.Id,
            UserName = u.UserName,
            ThumbnailPhotoHash = u.ThumbnailPhotoHash,
            Email = u.Email,
            Emails = u.Emails,
            PhoneNumber = u.PhoneNumber,
            MobilePhone = u.MobilePhone,
            UserRole = u.UserRole,
            IsImportedFromActiveDirectory = u.IsImportedFromActiveDirectory,
            Deleted = u.Deleted,
            OngoingAbsence = u.OngoingAbsence,
            ChatPermission = u.ChatPermission
        };
    }
}
