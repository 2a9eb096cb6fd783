/*
 * Adds custom filtering to a user whose role change the event flags as a promotion, so the user
 * gets the same filtering as a newly added staff user.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.UserCustomFiltering;

public class UpdateUserCustomFilteringOnUserPromoted : IHandle<UserRoleChanged>
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserCustomFilteringService _userCustomFilteringService;

    public UpdateUserCustomFilteringOnUserPromoted(IUserCustomFilteringService userCustomFilteringService, IUnitOfWork unitOfWork)
    {
        _userCustomFilteringService = userCustomFilteringService;
        _unitOfWork = unitOfWork;
    }

    public void Handle(UserRoleChanged domainEvent)
    {
        // Role changes not flagged as promotions return before any service call or save, so they
        // leave existing filtering untouched.
        if (!domainEvent.UserPromoted)
        {
            return;
        }

        _userCustomFilteringService.AddUserCustomFiltering(domainEvent.UserId);
        _unitOfWork.SaveChanges();
    }
}
