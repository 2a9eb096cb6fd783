/*
 * Maps a ticket to the minimal view shown to anonymous users, exposing only its display id and its
 * id as a string, with no other ticket data.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.Tickets
{
    public class TicketForAnonymousUserPresenter :IPresenter<Ticket,RestModels.Resources.Tickets.TicketForAnonymousUser>
    {
        public RestModels.Resources.Tickets.TicketForAnonymousUser Present(Ticket ticket)
        {
            return new RestModels.Resources.Tickets.TicketForAnonymousUser
                   {
                       DisplayId = ticket.DisplayId,
                       Id = ticket.Id.ToString()
                   };
        }
    }
}
