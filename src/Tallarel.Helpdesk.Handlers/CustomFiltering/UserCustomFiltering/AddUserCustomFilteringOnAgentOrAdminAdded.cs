/*
 * Sets up per-user custom filtering when a staff user is added and commits it through the unit of
 * work. The remove and merge handlers later take it away by user id.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.UserCustomFiltering;

public class AddUserCustomFilteringOnAgentOrAdminAdded : IHandle<UserAdded>
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserCustomFilteringService _userCustomFilteringService;
    private readonly IUserService _userService;

    public AddUserCustomFilteringOnAgentOrAdminAdded(IUserService userService, IUserCustomFilteringService userCustomFilteringService, IUnitOfWork unitOfWork)
    {
        _userService = userService;
        _userCustomFilteringService = userCustomFilteringService;
        _unitOfWork = unitOfWork;
    }

    public void Handle(UserAdded domainEvent)
    {
        // A user id that cannot be resolved ends handling with nothing added or saved.
        if (!_userService.TryGetUser(domainEvent.UserId, out DomainModel.Users.User user))
        {
            return;
        }

        // Every role except EndUser counts as staff here, so any new staff role also gets filtering.
        if (user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser)
        {
            return;
        }

        // Filtering is keyed by the event's user id, the same id the remove handler later passes
        // to RemoveUserCustomFiltering.
        _userCustomFilteringService.AddUserCustomFiltering(domainEvent.UserId);
        _unitOfWork.SaveChanges();
    }
}
