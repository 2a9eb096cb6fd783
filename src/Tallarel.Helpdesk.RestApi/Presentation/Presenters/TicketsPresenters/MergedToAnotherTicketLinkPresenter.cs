/*
 * Builds the REST link shown for a "ticket merged into another ticket" event. It copies the
 * event's date, reason and target ticket details, and presents the acting user through the
 * injected user presenter. The target ticket's deleted flag is not taken from the event. It is
 * read from the ticket context with a query.
 */
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using User_REST = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
    [ExcludeFromCodeCoverage]
    public class MergedToAnotherTicketLinkPresenter : IPresenter<TicketMergedWithAnotherEvent, MergedToAnotherTicketLink>
    {
        private readonly IPresenter<User, User_REST> _userPresenter;
        private readonly ITicketContext _ticketContext;

        public MergedToAnotherTicketLinkPresenter(IPresenter<User, User_REST> userPresenter, ITicketContext ticketContext)
        {
            _userPresenter = userPresenter;
            _ticketContext = ticketContext;
        }

        public MergedToAnotherTicketLink Present(TicketMergedWithAnotherEvent presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            // Starts as deleted, so an event with no target ticket id is reported as a link to a
            // deleted ticket.
            var isAnotherTicketDeleted = true;
            if (presentable.AnotherTicketId != null)
            {
                // Projects only the Deleted column, so the query reads one boolean and does not
                // load the whole ticket entity.
                isAnotherTicketDeleted = _ticketContext.Tickets.Where(x => x.Id == presentable.AnotherTicketId.Value)
                    .Select(x => x.Deleted)
                    .FirstOrDefault();
            }

            // Missing target details become sentinel values rather than nulls: a null display id
            // becomes -1 and a null subject becomes an empty string.
            return new MergedToAnotherTicketLink
            {
                DateTime = presentable.CreationDate,
                Reason = presentable.TicketMergedWithAnotherEvent_MergeReasonDescription,
                User = _userPresenter.Present(presentable.User),
                TicketDisplayId = presentable.AnotherTicketDisplayId ?? -1,
                TicketSubject = presentable.AnotherTicketSubject ?? "",
                TicketDeleted = isAnotherTicketDeleted
            };
        }
    }
}
