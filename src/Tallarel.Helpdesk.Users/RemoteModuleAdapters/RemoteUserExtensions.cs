using Tallarel.Core.Domain.Model.Users;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.RemoteModuleAdapters
{
    /// <summary>
    /// The help desk's local copy of a user as the nVision user module sends it. ActivationToken is
    /// not copied, so the local User never holds it. Null converts to null.
    /// </summary>
    public static class RemoteUserExtensions
    {
        public static User ToLocalUser(this RemoteUser user)
        {
            if (user == null)
                return null;

            return new User
            {
                Id = user.Id,
                UserName = user.UserName,
                Email = user.Email,
                Emails = user.Emails,
                FullName = user.FullName,
                Enabled = user.Enabled,
                Activated = user.Activated,
                ThumbnailPhotoHash = user.ThumbnailPhotoHash,
                UserRoleHd = user.UserRoleHd,
                UserRoleBv = user.UserRoleSt,
                AccessDeniedToOthersUsers = user.AccessDeniedToOthersUsers,
                IsImportedFromActiveDirectory = user.IsImportedFromActiveDirectory,
                ChatPermission = user.ChatPermission,
                IdSupervisor = user.IdSupervisor,
                MobilePhone = user.MobilePhone,
                PhoneNumber = user.PhoneNumber,
                UserRemoteAccessDeviceId = user.UserRemoteAccessDeviceId,
                HasAccessToSmartTime = user.HasAccessToSmartTime,
                VncEnabled = user.VncEnabled,
                Modules = user.Modules
            };
        }
    }
}
