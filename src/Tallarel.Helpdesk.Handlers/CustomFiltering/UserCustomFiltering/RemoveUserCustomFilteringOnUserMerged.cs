/*
 * On an account merge, removes the custom filtering of the merged account and commits the change.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.UserCustomFiltering;

public class RemoveUserCustomFilteringOnUserMerged : IHandle<UserAccountMerged>
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserCustomFilteringService _userCustomFilteringService;

    public RemoveUserCustomFilteringOnUserMerged(IUserCustomFilteringService userCustomFilteringService, IUnitOfWork unitOfWork)
    {
        _userCustomFilteringService = userCustomFilteringService;
        _unitOfWork = unitOfWork;
    }

    public void Handle(UserAccountMerged domainEvent)
    {
        // The id comes from MergedUserId, so only that account's filtering is removed here, and
        // the save follows the removal in the same call.
        _userCustomFilteringService.RemoveUserCustomFiltering(domainEvent.MergedUserId);
        _unitOfWork.SaveChanges();
    }
}
