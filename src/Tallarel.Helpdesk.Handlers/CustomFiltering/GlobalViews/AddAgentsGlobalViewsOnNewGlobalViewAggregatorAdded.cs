/*
 * When a global view aggregation is added, gives every active admin and agent who lacks a copy
 * their own copy of its view. It loads the aggregation by id and collects the user ids already in
 * it. It takes the first entry's view as the template. For each remaining user, it builds a
 * GlobalAdminsCustom view with the same name and freshly cloned conditions and attaches it to the
 * aggregation through the view repository. All additions are committed in one SaveChanges.
 */
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews
{
    public class AddAgentsGlobalViewsOnNewGlobalViewAggregatorAdded : IHandle<GlobalViewAggregatorAdded>
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IViewRepository _viewRepository;


        public AddAgentsGlobalViewsOnNewGlobalViewAggregatorAdded(IUnitOfWork unitOfWork,
                                                                  IUserService userService,
                                                                  IViewRepository viewRepository)
        {
            _unitOfWork = unitOfWork;
            _userService = userService;
            _viewRepository = viewRepository;
        }

        public void Handle(GlobalViewAggregatorAdded domainEvent)
        {
            // If the aggregation can't be found, the handler returns before building or saving
            // anything.
            if (!_viewRepository.TryGetGlobalViewAggregation(domainEvent.GlobalViewAggregatorId,
                                                             out GlobalViewsAggregation globalViewAggregations))
                return;

            // These are the ids of users who already hold an entry in this aggregation. They are
            // excluded below so nobody gets a second copy.
            int[] adminsAndAgentsWithThatGlobalView =
                globalViewAggregations.GlobalViews.Select(gv => gv.User.Id).ToArray();

            // First() throws InvalidOperationException when the aggregation has no entries. The
            // first entry's view is the template for every copy.
            GlobalUserViews newGlobalViewAggregator = globalViewAggregations.GlobalViews.First();

            // GetUsersWithDeleted includes deleted users, so those are filtered out here, along
            // with every role except Admin and Agent. Example: admins 1 and 2 and agent 3, with 1
            // already holding the view, leaves users 2 and 3.
            User[] adminsAndAgentsWithoutGlobalView = _userService
                .GetUsersWithDeleted()
                .Where(u => !u.Deleted &&
                            (u.UserRoleHd == UserRoleHd.Admin || 
                             u.UserRoleHd == UserRoleHd.Agent) &&
                            !adminsAndAgentsWithThatGlobalView.Contains(u.Id))
                .ToList().ToArray();

            foreach (User admin in adminsAndAgentsWithoutGlobalView)
            {
                // Conditions are cloned with new ids, so each user's view owns its own conditions.
                // Show is set to true, unlike the copies made in GlobalViewsHandler.
                var viewFromGlobalUserView = new View(ViewType.GlobalAdminsCustom, null)
                {
                    Name = newGlobalViewAggregator.View.Name,
                    Show = true,
                    Conditions = newGlobalViewAggregator.View.Conditions.Select(vc => vc.CloneWithNewId()).ToList()
                };
                var newUserGlobalView = new GlobalUserViews(admin, viewFromGlobalUserView);
                // Each copy is linked to the aggregation by its id, which keeps all users' copies
                // grouped for later updates.
                _viewRepository.AddUserGlobalView(globalViewAggregations.Id, newUserGlobalView);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
