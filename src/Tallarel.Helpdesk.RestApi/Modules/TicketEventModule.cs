/*
 * Read-only endpoints for ticket events, open to the Advanced and Standard roles. One returns a
 * single event by Guid id, passed through the presenter's dedicated PresentTicketEvent method. The
 * other returns aggregate statistics from the stats service.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Resources.TicketEvent;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Stats;
using Nancy;
using Nancy.ModelBinding;
using System;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class TicketEventModule : NancyModule
    {
        public TicketEventModule(ITicketEventRepository ticketEventRepository, ITicketEventStatsService ticketEventStatsService, IPresenterFacade presenter) : base("ticket-events")
        {

            Get["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced, UserRole.Standard);

                var param = this.Bind<GetItem<Guid>>();

                var ticketEvent = ticketEventRepository.Get(param.Id);

                // Uses PresentTicketEvent rather than the generic Present method used for other
                // resources, and the result is typed as the resource TicketEvent.
                TicketEvent presentedTicketEvent = presenter.PresentTicketEvent(ticketEvent);

                return Response.AsJson(presentedTicketEvent);
            };

            Get["/stats"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced, UserRole.Standard);

                // The stats object is serialized exactly as the service returns it, with no
                // presenter step.
                return Response.AsJson(ticketEventStatsService.GetStats());
            };
        }
    }
}
