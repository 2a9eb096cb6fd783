/*
 * Builds a change set between two domain users. For each of ten tracked fields where the second
 * user differs from the first, the constructor records an update carrying the second user's value;
 * fields that match keep their default. HasChanges then reports whether any field needs an update.
 * The constructor leaves Id unset.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.HelpDesk.Domain.Model.Users;

public class UserUpdater : IEntityUpdater<int, User>
{
    /// <summary>
    /// Only second's values are recorded, so argument order matters: swapping the users records the
    /// first user's values instead.
    /// </summary>
    public UserUpdater(User first, User second)
    {
        // Strings are compared by value, so an address that differs only in case still counts as
        // changed.
        if (first.Email != second.Email)
        {
            Email = PropertyUpdater<string>.Update(second.Email);
        }

        if (first.Emails != second.Emails)
        {
            Emails = PropertyUpdater<string>.Update(second.Emails);
        }

        if (first.UserName != second.UserName)
        {
            UserName = PropertyUpdater<string>.Update(second.UserName);
        }

        if (first.FullName != second.FullName)
        {
            FullName = PropertyUpdater<string>.Update(second.FullName);
        }

        if (first.ThumbnailPhotoHash != second.ThumbnailPhotoHash)
        {
            ThumbnailPhotoHash = PropertyUpdater<string>.Update(second.ThumbnailPhotoHash);
        }

        // Role and chat permission are enums, compared by value.
        if (first.UserRoleHd != second.UserRoleHd)
        {
            UserRole = PropertyUpdater<UserRoleHd>.Update(second.UserRoleHd);
        }

        if (first.Enabled != second.Enabled)
        {
            Enabled = PropertyUpdater<bool>.Update(second.Enabled);
        }

        if (first.Activated != second.Activated)
        {
            Activated = PropertyUpdater<bool>.Update(second.Activated);
        }

        if (first.IsImportedFromActiveDirectory != second.IsImportedFromActiveDirectory)
        {
            IsImportedFromActiveDirectory = PropertyUpdater<bool>.Update(second.IsImportedFromActiveDirectory);
        }

        if (first.ChatPermission != second.ChatPermission)
        {
            ChatPermission = PropertyUpdater<Core.Domain.Model.Users.ChatPermission>.Update(second.ChatPermission);
        }
    }

    public PropertyUpdater<bool> Activated { get; set; }

    public PropertyUpdater<Core.Domain.Model.Users.ChatPermission> ChatPermission { get; set; }

    public PropertyUpdater<string> Email { get; set; }

    public PropertyUpdater<string> Emails { get; set; }

    public PropertyUpdater<bool> Enabled { get; set; }

    public PropertyUpdater<string> FullName { get; set; }

    public PropertyUpdater<string> ThumbnailPhotoHash { get; set; }

    /// <summary>
    /// True as soon as any one of the ten fields reports NeedsUpdate; all ten must report none for
    /// false.
    /// </summary>
    public bool HasChanges
    {
        get
        {
            if (!Email.NeedsUpdate
                && !Emails.NeedsUpdate
                && !FullName.NeedsUpdate
                && !ThumbnailPhotoHash.NeedsUpdate
                && !UserName.NeedsUpdate
                && !UserRole.NeedsUpdate
                && !Enabled.NeedsUpdate
                && !Activated.NeedsUpdate
                && !IsImportedFromActiveDirectory.NeedsUpdate
                && !ChatPermission.NeedsUpdate)
            {
                return false;
            }

            return true;
        }
    }

    public int Id { get; set; }

    public PropertyUpdater<bool> IsImportedFromActiveDirectory { get; set; }

    public PropertyUpdater<string> UserName { get; set; }

    public PropertyUpdater<UserRoleHd> UserRole { get; set; }
}
