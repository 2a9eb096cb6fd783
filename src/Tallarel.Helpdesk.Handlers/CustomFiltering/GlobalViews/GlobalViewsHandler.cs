/*
 * Shared base for handlers that keep per-user copies of global views in line with changes to
 * users. It holds the user service, view repository and unit of work for its subclasses. Its
 * helpers either give a user a copy of every global view aggregation or remove all of a user's
 * copies. The helpers never call SaveChanges, so the subclass commits after calling them.
 */
using System.Collections.Generic;
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews
{
    public abstract class GlobalViewsHandler
    {
        protected readonly IUnitOfWork UnitOfWork;
        protected readonly IUserService UserService;
        protected readonly IViewRepository ViewRepository;


        protected GlobalViewsHandler(IUserService userService,
                                     IViewRepository viewRepository,
                                     IUnitOfWork unitOfWork)
        {
            UserService = userService;
            ViewRepository = viewRepository;
            UnitOfWork = unitOfWork;
        }


        /// <summary>
        /// Makes one copy per aggregation. No check is made for an existing copy, so call this only
        /// for users who hold none. An aggregation with no entries makes First() throw.
        /// </summary>
        protected void AddAllGlobalViewsToAdminOrAgent(User newUser)
        {
            foreach (GlobalViewsAggregation globalViews in ViewRepository.GetGlobalViewsAggregations().ToList())
            {
                GlobalUserViews newGlobalViewAggregator = globalViews.GlobalViews.First();

                // The copy takes the name and freshly cloned conditions of the aggregation's first
                // entry. Show is left unset here.
                var viewFromGlobalUserView = new View(ViewType.GlobalAdminsCustom, null)
                {
                    Name = newGlobalViewAggregator.View.Name,
                    Conditions = newGlobalViewAggregator.View.Conditions.Select(c => c.CloneWithNewId()).ToList()
                };
                var newUserGlobalView = new GlobalUserViews(newUser, viewFromGlobalUserView);
                ViewRepository.AddUserGlobalView(globalViews.Id, newUserGlobalView);
            }
        }

        protected void RemoveAllAdminOrAgentGlobalViews(int userId)
        {
            // Gathers the ids of every global-view copy owned by the user and removes them in one
            // repository call, even when the list is empty.
            List<System.Guid> g = ViewRepository.GetUserGlobalViewsIds(userId).ToList();
            ViewRepository.RemoveSingleUserUserGlobalView(g);
        }

        /// <summary>
        /// Overload for callers that hold a User. It forwards only the Id.
        /// </summary>
        protected void RemoveAllAdminOrAgentGlobalViews(User degradedUser)
        {
            RemoveAllAdminOrAgentGlobalViews(degradedUser.Id);
        }
    }
}
