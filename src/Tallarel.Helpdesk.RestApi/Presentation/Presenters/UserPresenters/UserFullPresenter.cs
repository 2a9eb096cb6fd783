/*
 * Builds the full REST view of a user. It adds the super-admin flag and, when the user has one,
 * the remote access device. The device is fetched from the injected device repository.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    [ExcludeFromCodeCoverage]
    public class UserFullPresenter : IPresenter<User, UserFull>
    {
        private readonly IDeviceRepository _deviceRepository;

        public UserFullPresenter(IDeviceRepository deviceRepository)
        {
            _deviceRepository = deviceRepository;
        }

        public UserFull Present(User presentable)
        {
            // The null check below guards the extra fields; when ToRest returns null, that null is
            // returned as is.
            var restModel = presentable.ToRest<UserFull>();
            if (restModel != null)
            {
                restModel.SuperAdmin = presentable.IsSuperAdmin();

                // The device is looked up only when an id is set. When TryGet finds no device,
                // UserRemoteAccessDevice is left unset instead of throwing.
                if (presentable.UserRemoteAccessDeviceId != null)
                {
                    if (_deviceRepository.TryGet(presentable.UserRemoteAccessDeviceId.Value, out var device))
                    {
                        restModel.UserRemoteAccessDevice = device.ToRest();
                    }
                }
            }

            return restModel;
        }
    }
}
