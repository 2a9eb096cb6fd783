/*
 * Answers a request for the ten oldest tickets whose status is not Closed, with the same
 * projection as the newest-tickets handler but ascending order. Tickets are filtered, sorted by
 * creation date from earliest, capped at ten and materialised before mapping. Users are rendered
 * by the injected presenter; category and priority become plain names, and the status is converted
 * by an extension method. The request object carries nothing this method uses.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Categories;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using RequestModels = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class OldestUnclosedTicketsHandler : IHandle<RequestModels.OldestUnclosedTicketsModel>
    {
        private readonly ITicketRepository _ticketRepository;
        private readonly IHandlePresenter<User, UserModel> _userPresenter;                

        public OldestUnclosedTicketsHandler(ITicketRepository ticketRepository, 
            IHandlePresenter<User, UserModel> userPresenter)
        {
            _ticketRepository = ticketRepository;
            _userPresenter = userPresenter;
        }

        public IResponse Handle(RequestModels.OldestUnclosedTicketsModel request)
        {
            // OrderBy sorts ascending, so a ticket created earliest comes first; if twelve tickets
            // are open, the two most recently created are dropped by Take.
            var tickets = _ticketRepository.GetAll().Where(x => x.Status != TicketStatus.Closed).OrderBy(x => x.CreationDate).Take(10).ToList();

            var response = new OldestUnclosedTickets
            {
                Data = tickets.Select(x => new OldestUnclosedTicketsModel
                {
                    Subject = x.Subject,
                    Status = x.Status.ToUnclosedTicketStatus(),
                    DisplayId = x.DisplayId,
                    CreationDate = x.CreationDate,
                    Assignee = x.Assignee != null ? _userPresenter.Present(x.Assignee) : null,                    
                    CategoryName = x.Category.Name,
                    PriorityName = x.Priority.Name,
                    Requester = _userPresenter.Present(x.Requester)
                }).ToList(),
            };
            
            return response;
        }
    }
}
