namespace Tallarel.Helpdesk.Application.Tickets
{
    using System.Collections.Generic;
    using System.Linq;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.Application.CustomFiltering;
    using Tallarel.Helpdesk.Application.CustomFiltering.EndUser;
    using Tallarel.Helpdesk.DomainCore.Repository;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
    using Tallarel.Helpdesk.Tickets.Ordering;
    using Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering;
    using Tallarel.Helpdesk.TicketVisibilityConditions;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.nVision.Web.DomainCore;
    using Tallarel.nVision.Web.DomainCore.Repository;

    using View = Tallarel.Helpdesk.DomainModel.CustomFiltering.View;

    /// <summary>
    /// Queries tickets visible to the current user, applying filters, views and ordering.
    /// </summary>
    public class TicketQueryingService
    {
        private readonly Tallarel.HelpDesk.Domain.IOriginContext _originContext;

        private readonly Tallarel.Helpdesk.Application.CustomFiltering.EndUser.IEndUserViewProvider _endUserViewProvider;

        private readonly Tallarel.Helpdesk.Tickets.ITicketRepository _ticketRepository;

        private readonly Tallarel.Helpdesk.Application.CustomFiltering.ITicketViewQueryFactory _ticketViewQueryFactory;

        private readonly Tallarel.Helpdesk.TicketVisibilityConditions.ITicketVisibilityLimitationFilterBuilder
            _ticketVisibilityLimitationFilterBuilder;

        private readonly Tallarel.Helpdesk.CustomFiltering.Views.IViewRepository _viewRepository;

        private readonly Tallarel.Helpdesk.Tickets.ITicketContext _ticketContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketQueryingService"/> class.
        /// </summary>
        /// <param name="originContext">The origin context.</param>
        /// <param name="ticketRepository">The ticket repository.</param>
        /// <param name="viewRepository">The view repository.</param>
        /// <param name="ticketViewQueryFactory">The ticket view query factory.</param>
        /// <param name="endUserViewProvider">The end user view provider.</param>
        /// <param name="ticketVisibilityLimitationFilterBuilder">The ticket visibility limitation filter builder.</param>
        /// <param name="ticketContext">The ticket context.</param>
        public TicketQueryingService(
            Tallarel.HelpDesk.Domain.IOriginContext originContext,
            Tallarel.Helpdesk.Tickets.ITicketRepository ticketRepository,
            Tallarel.Helpdesk.CustomFiltering.Views.IViewRepository viewRepository,
            Tallarel.Helpdesk.Application.CustomFiltering.ITicketViewQueryFactory ticketViewQueryFactory,
            Tallarel.Helpdesk.Application.CustomFiltering.EndUser.IEndUserViewProvider endUserViewProvider,
            Tallarel.Helpdesk.TicketVisibilityConditions.ITicketVisibilityLimitationFilterBuilder
                ticketVisibilityLimitationFilterBuilder,
            Tallarel.Helpdesk.Tickets.ITicketContext ticketContext)
        {
            this._originContext = originContext;
            this._ticketRepository = ticketRepository;
            this._viewRepository = viewRepository;
            this._ticketViewQueryFactory = ticketViewQueryFactory;
            this._endUserViewProvider = endUserViewProvider;
            this._ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
            this._ticketContext = ticketContext;
        }

        /// <summary>
        /// Executes the ticket query for the current user.
        /// </summary>
        /// <param name="ticketQueryModel">The ticket query model.</param>
        /// <param name="orderingModel">The ordering model.</param>
        /// <returns>The ordered tickets.</returns>
        public IOrderedQueryable<Ticket> Execute(TicketQueryModel ticketQueryModel, TicketOrderingModel orderingModel)
        {
            // The caller's query filters come first. The role-based visibility and view filters
            // are appended, and all filters are passed together to the repository.
            var ticketSpecification = new TicketSpecification(ticketQueryModel, this._ticketContext);
            var order = new TicketOrdering(orderingModel, this._ticketContext);

            User currentUser = this._originContext.CurrentUser();
            var filters = ticketSpecification.AsEnumerableFilters().Select(f => f.Filter).ToList();

            // End users are always restricted to their own visible tickets. A view type narrows
            // them further; it never widens them.
            if (currentUser.UserRoleHd == UserRoleHd.EndUser)
            {
                // End user can see their own tickets without view filter
                filters.Add(new VisibleForEndUserTicketsFilter(currentUser).Filter);

                // Add end user specific view filters if provided view type
                if (ticketQueryModel.ViewType.HasValue)
                    filters.AddRange(
                        this._endUserViewProvider.GetViewOfType(ticketQueryModel.ViewType.Value).Conditions
                            .Select(this._ticketViewQueryFactory.GetFilterFunc));
            }
            else
            {
                // Agent can see their own tickets and others without view filter based on visibility limitations
                if (currentUser.UserRoleHd == UserRoleHd.Agent)
                    filters.Add(
                        this._ticketVisibilityLimitationFilterBuilder
                            .BuildFilter(currentUser)
                            .Filter);

                // Add agent filter specific view filters if provided view id
                if (ticketQueryModel.ViewId.HasValue)
                    filters.AddRange(
                        this._viewRepository.GetView(
                                this._originContext.CurrentUser().Id,
                                ticketQueryModel.ViewId.Value)
                            .Conditions.Select(this._ticketViewQueryFactory.GetFilterFunc));
            }

            // Last-update ordering for end users sorts by the end-user last-update date, matching
            // the unread check in TicketUpdatedSinceLastReadService.
            var ticketOrder = order.AsOrder();
            if (ticketOrder is LastUpdateDateOrder lastUpdateDateOrder)
                lastUpdateDateOrder.IsEndUser = currentUser.UserRoleHd == UserRoleHd.EndUser;

            return this._ticketRepository.Get(filters, ticketOrder);
        }
    }
}
