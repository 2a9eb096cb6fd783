/*
 * Turns a ticket hit from the search index into a TicketSearchResult. Most fields come from the
 * hit, but the full ticket is loaded from the repository for its last update date, which depends
 * on the current user's role.
 */
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.Search.Models;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    public class TicketSearchResultPresenter : IPresenter<Ticket, TicketSearchResult>
    {
        private readonly ITicketRepository _ticketRepository;
        private readonly ICurrentUserContext _currentUserContext;

        public TicketSearchResultPresenter(ITicketRepository ticketRepository, ICurrentUserContext currentUserContext)
        {
            _ticketRepository = ticketRepository;
            _currentUserContext = currentUserContext;
        }

        public TicketSearchResult Present(Ticket ticketSearch)
        {
            var ticket = _ticketRepository.Get(ticketSearch.Id);

            // DisplayId text is parsed as an integer, so "42" gives 42 and null gives 0. Users
            // whose role is User see LastUpdateDateForEndUser, and all other roles see
            // LastUpdateDate.
            return new TicketSearchResult
            {
                Id = ticketSearch.Id.ToString(),
                DisplayId = ticketSearch.DisplayId != null ? int.Parse(ticketSearch.DisplayId) : 0,
                Subject = ticketSearch.Subject,
                Status = ticketSearch.Status,
                LastUpdateDate = _currentUserContext.CurrentUser.UserRole == DomainModel.Users.UserRole.User
                    ? ticket.LastUpdateDateForEndUser
                    : ticket.LastUpdateDate,
                RequesterId = ticketSearch.RequesterId
            };
        }
    }
}
