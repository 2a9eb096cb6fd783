/*
 * Builds a change set for a User by comparing two snapshots field by field. For each of the
 * eighteen tracked fields that differ, a PropertyUpdater is created from the second user's value.
 * HasChanges then asks every updater whether it needs an update. The comparison happens once, in
 * the constructor, so the updater reflects the two users as they were at construction time.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.BusinessView.Domain.Model.Users
{
    /// <summary>
    /// Each PropertyUpdater property stands for one User field that may be written.
    /// </summary>
    public class UserUpdater: IEntityUpdater<int, User>
    {
        /// <summary>
        /// Values always come from second; first is used only for comparison. Both must be
        /// non-null, since their members are read directly.
        /// </summary>
        public UserUpdater(User first, User second)
        {
            // String fields compare by value with !=, so a different string object with the same
            // text is not a change.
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
                ThumbnailPhotoHash =  PropertyUpdater<string>.Update(second.ThumbnailPhotoHash);
            }

            // The User field UserRoleBv is tracked under the name UserRole here.
            if (first.UserRoleBv != second.UserRoleBv)
            {
                UserRole = PropertyUpdater<UserRoleSt>.Update(second.UserRoleBv);
            }
            
            if (first.Enabled != second.Enabled)
            {
                Enabled =  PropertyUpdater<bool>.Update(second.Enabled);
            }

            if (first.Activated != second.Activated)
            {
                Activated = PropertyUpdater<bool>.Update(second.Activated);
            }

            // Nullable ids compare by value, so going from null to 5, from 5 to null, or from 5 to
            // 6 all count as a difference.
            if(first.IdUserSupervisor != second.IdUserSupervisor)
            {
                IdUserSupervisor = PropertyUpdater<int?>.Update(second.IdUserSupervisor);
            }

            if (first.JobTitle != second.JobTitle)
            {
                JobTitle = PropertyUpdater<string>.Update(second.JobTitle);
            }
            
            if (first.PhoneNumber != second.PhoneNumber)
            {
                PhoneNumber =  PropertyUpdater<string>.Update(second.PhoneNumber);
            }

            if (first.MobilePhone != second.MobilePhone)
            {
                MobilePhone = PropertyUpdater<string>.Update(second.MobilePhone);
            }

            if (first.IsImportedFromActiveDirectory != second.IsImportedFromActiveDirectory)
            {
                IsImportedFromActiveDirectory = PropertyUpdater<bool>.Update(second.IsImportedFromActiveDirectory);
            }
            
            if (first.AccessDeniedToOthersUsers != second.AccessDeniedToOthersUsers)
            {
                AccessDeniedToOthersUsers = PropertyUpdater<bool>.Update(second.AccessDeniedToOthersUsers);
            }
            
            if (first.ChatPermission != second.ChatPermission)
            {
                ChatPermission = PropertyUpdater<ChatPermission>.Update(second.ChatPermission);
            }

            if(first.UserRoleHd != second.UserRoleHd)
            {
                UserRoleHd = PropertyUpdater<UserRoleHd>.Update(second.UserRoleHd);
            }

            
            if(first.AllowDesktopPreview != second.AllowDesktopPreview)
            {
                AllowDesktopPreview = PropertyUpdater<bool>.Update(second.AllowDesktopPreview);
            }
            
            if(first.AccessToContactsPage != second.AccessToContactsPage)
            {
                AccessToContactsPage = PropertyUpdater<bool>.Update(second.AccessToContactsPage);
            }

        }

        public PropertyUpdater<bool> AccessDeniedToOthersUsers { get; set; }
        public PropertyUpdater<bool> Activated { get; set; }
        public PropertyUpdater<string> Email { get; set; }
        public PropertyUpdater<string> Emails { get; set; }
        public PropertyUpdater<bool> Enabled { get; set; }
        public PropertyUpdater<string> FullName { get; set; }
        public PropertyUpdater<string> ThumbnailPhotoHash { get; set; }

        /// <summary>
        /// True as soon as any one of the eighteen updaters reports NeedsUpdate.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                // The unbraced ifs nest into one chain, whatever their indentation. The final
                // return false is reached only when every updater's NeedsUpdate is false. A field
                // added to the constructor must also be added here, or its change alone will not
                // count.
                if (!Email.NeedsUpdate)
                    if (!Emails.NeedsUpdate)
                        if (!FullName.NeedsUpdate)
                            if (!ThumbnailPhotoHash.NeedsUpdate)
                                if (!UserName.NeedsUpdate)
                                    if (!UserRole.NeedsUpdate)
                                        if (!Enabled.NeedsUpdate)
                                            if (!Activated.NeedsUpdate)
                                                if (!IdUserSupervisor.NeedsUpdate)
                                                if (!JobTitle.NeedsUpdate)
                                                if (!PhoneNumber.NeedsUpdate)
                                                if (!MobilePhone.NeedsUpdate)
                                                if (!IsImportedFromActiveDirectory.NeedsUpdate)
                                                if (!AccessDeniedToOthersUsers.NeedsUpdate)
                                                if (!ChatPermission.NeedsUpdate)
                                                if(!UserRoleHd.NeedsUpdate)
                                                if(!AllowDesktopPreview.NeedsUpdate)
                                                if(!AccessToContactsPage.NeedsUpdate)


                                                    return false;

                // Reached when any updater in the chain needs an update.
                return true;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it stays 0 until the caller assigns it.
        /// </summary>
        public int Id { get; set; }
        public PropertyUpdater<int?> IdUserSupervisor { get; set; }
        public PropertyUpdater<bool> IsImportedFromActiveDirectory { get; set; }
        public PropertyUpdater<string> JobTitle { get; set; }
        public PropertyUpdater<string> MobilePhone { get; set; }
        public PropertyUpdater<string> PhoneNumber { get; set; }
        public PropertyUpdater<string> UserName { get; set; }
        public PropertyUpdater<UserRoleSt> UserRole { get; set; }

        public PropertyUpdater<ChatPermission> ChatPermission { get; set; }

        public PropertyUpdater<UserRoleHd> UserRoleHd { get; set; }

        public PropertyUpdater<bool> AllowDesktopPreview { get; set; }

        public PropertyUpdater<bool> AccessToContactsPage { get; set; }
    }
}
