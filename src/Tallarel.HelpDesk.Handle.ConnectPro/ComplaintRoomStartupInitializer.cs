using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// On the ConnectPro start, every staff user (the Helpdesk's end user) without a complaint
    /// room gets one. While chat is off (Chat_IsEnabled) the room repository refuses rooms, so
    /// none are made and the start goes on.
    /// </summary>
    public class ComplaintRoomStartupInitializer : IStartupInitializer
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IOriginCoreContext _originCoreContext;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IActiveModulesConfig _activeModulesConfig;

        public ComplaintRoomStartupInitializer(ComplaintRoomApplicationService complaintRoomApplicationService, IOriginCoreContext originCoreContext, IUnitOfWork unitOfWork,
            IActiveModulesConfig activeModulesConfig)
        {
            _activeModulesConfig = activeModulesConfig;
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _originCoreContext = originCoreContext;
            _unitOfWork = unitOfWork;
        }

        public void Initialize(bool force)
        {
            if (!_activeModulesConfig.ChatIsEnabled)
            {
                return;
            }

            _originCoreContext.SetJob();
            if (_complaintRoomApplicationService.CreateMissingComplaintRooms().Count > 0)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
