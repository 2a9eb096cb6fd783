/*
 * Drops a removed user's custom filtering and saves, whatever role the user had.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.UserCustomFiltering;

public class RemoveUserCustomFilteringOnAgentOrAdminRemoved : IHandle<UserRemoved>
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserCustomFilteringService _userCustomFilteringService;

    public RemoveUserCustomFilteringOnAgentOrAdminRemoved(IUserCustomFilteringService userCustomFilteringService, IUnitOfWork unitOfWork)
    {
        _userCustomFilteringService = userCustomFilteringService;
        _unitOfWork = unitOfWork;
    }

    public void Handle(UserRemoved domainEvent)
    {
        // No role check is made, so an end user's id reaches the service as well, although the add
        // handler only creates filtering for non-EndUser roles.
        _userCustomFilteringService.RemoveUserCustomFiltering(domainEvent.UserId);
        _unitOfWork.SaveChanges();
    }
}
