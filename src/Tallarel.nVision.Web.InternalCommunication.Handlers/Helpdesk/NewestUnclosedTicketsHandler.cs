/*
 * Answers a request for the ten most recently created tickets whose status is not Closed, turning
 * each ticket into a flat response row. The repository query filters, sorts newest first, caps the
 * result at ten and materialises the list. Each ticket's requester and assignee go through the
 * injected user presenter, while category and priority are reduced to their names. The request
 * object itself is never read.
 */
using System.Linq;
using Tallarel.Helpdesk.Categories;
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
    public class NewestUnclosedTicketsHandler : IHandle<RequestModels.NewestUnclosedTicketsModel>
    {        
        private readonly ITicketRepository _ticketRepository;
        private readonly IHandlePresenter<User, UserModel> _userPresenter;        

        public NewestUnclosedTicketsHandler(ITicketRepository ticketRepository,
            IHandlePresenter<User, UserModel> userPresenter)
        {
            _ticketRepository = ticketRepository;
            _userPresenter = userPresenter;
        }

        public IResponse Handle(RequestModels.NewestUnclosedTicketsModel request)
        {
            // ToList runs the query once here, so the projection below works on at most ten
            // tickets; fewer unclosed tickets give a shorter list, and none gives an empty one.
            var tickets = _ticketRepository.GetAll().Where(x => x.Status != TicketStatus.Closed).OrderByDescending(x => x.CreationDate).Take(10).ToList();

            var response = new NewestUnclosedTickets
            {
                Data = tickets.Select(x => new NewestUnclosedTicketsModel
                {
                    Subject = x.Subject,
                    Status = x.Status.ToUnclosedTicketStatus(),
                    DisplayId = x.DisplayId,
                    CreationDate = x.CreationDate,
                    Assignee = x.Assignee != null ? _userPresenter.Present(x.Assignee): null,                    
                    CategoryName = x.Category.Name,
                    PriorityName = x.Priority.Name,
                    Requester = _userPresenter.Present(x.Requester)
                }).ToList(),
            };
            
            return response;
        }
    }
}
