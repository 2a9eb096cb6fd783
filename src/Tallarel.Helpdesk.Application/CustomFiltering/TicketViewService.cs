/*
 * Picks which ticket views the current user sees, based on their helpdesk role. Admins and agents
 * get the views stored for them in the view repository, sorted by Order. Every other role gets the
 * list from the end-user view provider.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.CustomFiltering.EndUser;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
    public class TicketViewService : ITicketViewService
    {
        private readonly IOriginContext _originContext;
        private readonly IEndUserViewProvider _endUserViewProvider;
        private readonly IViewRepository _viewRepository;

        public TicketViewService(IOriginContext originContext, IViewRepository viewRepository, 
            IEndUserViewProvider endUserViewProvider)
        {
            _originContext = originContext;
            _viewRepository = viewRepository;
            _endUserViewProvider = endUserViewProvider;
        }

        /// <summary>
        /// Builds a new list on each call. The repository branch is keyed by the current user's Id,
        /// so admins and agents each get their own views.
        /// </summary>
        public IList<View> GetViews()
        {
            return IsUserAdminOrAgent()
                ? _viewRepository.GetVisibleUserViews(_originContext.CurrentUser().Id).OrderBy(view => view.Order)
                    .ToList()
                : _endUserViewProvider.GetViews().ToList();
        }

        /// <summary>
        /// True only for Admin or Agent. Any other role, end users included, sends GetViews to the
        /// provider branch.
        /// </summary>
        private bool IsUserAdminOrAgent()
        {
            var admin = UserRoleHd.Admin;
            var agent = UserRoleHd.Agent;

            return _originContext.CurrentUser().UserRoleHd == admin || _originContext.CurrentUser().UserRoleHd == agent;
        }
    }
}
