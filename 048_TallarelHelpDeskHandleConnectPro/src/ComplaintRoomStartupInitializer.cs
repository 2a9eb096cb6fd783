using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// On the ConnectPro start, every staff user (the Helpdesk's end user) without a complaint
    /// room gets one.
    /// </summary>
    public class ComplaintRoomStartupInitializer : IStartupInitializer
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IOriginCoreContext _originCoreContext;
        private readonly IUnitOfWork _unitOfWork;

        public ComplaintRoomStartupInitializer(ComplaintRoomApplicationService complaintRoomApplicationService, IOriginCoreContext originCoreContext, IUnitOfWork unitOfWork)
        {
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _originCoreContext = originCoreContext;
            _unitOfWork = unitOfWork;
        }

        public void Initialize(bool force)
        {
            _originCoreContext.SetJob();
            if (_complaintRoomApplicationService.CreateMissingComplaintRooms().Count > 0)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
