/*
 * Adds an internal comment to a ticket as an automation action. The injected converter is wrapped
 * in ToUnclosedTicketConverter before it reaches the base class. Execute builds a
 * TicketCommentAddedEvent from the action's subject text, attachments and non-deleted articles. It
 * passes the event to the comment service and returns it in a successful run.
 */
using System.Linq;
using System.Collections.Generic;
using Tallarel.Helpdesk.Tickets.Comments;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Origin = Tallarel.Helpdesk.DomainModel.Origin;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class AddInternalCommentToTicketExecutor<T> : BaseTicketExecutor<T, AddInternalCommentToTicketAction>
    {
        private readonly Tallarel.HelpDesk.Domain.IOriginContext _originContext;
        private readonly ITicketCommentService _ticketCommentService;

        public AddInternalCommentToTicketExecutor(
            ITicketCommentService ticketCommentService,
            Tallarel.HelpDesk.Domain.IOriginContext originContext,
            ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketCommentService = ticketCommentService;
            _originContext = originContext;
        }

        protected override AutomationActionRun Execute(AddInternalCommentToTicketAction action, Ticket ticket)
        {
            // Articles flagged Deleted are left out; this lazy filter is only run by ToList when
            // the event is built.
            var referencedArticles = action.Articles.Where(x => !x.Deleted);

            // Stays null when the action has no attachments, so the event then receives null
            // rather than an empty list.
            List<File> addedFiles = null;
            if (action.Attachments != null)
            {
                addedFiles = action
                    .Attachments
                    .Select(a => new File(a))
                    .ToList();
            }

            // CommentSubject is passed both as-is and through ExtractSearchPhrases. The final true
            // marks the comment internal; the public-comment executor passes false here and is
            // otherwise the same in Execute.
            var internalComment = new TicketCommentAddedEvent(
                _originContext.Origin,
                ticket,
                action.CommentSubject,
                action.CommentSubject.ExtractSearchPhrases(),
                addedFiles,
                referencedArticles?.ToList(),
                true);

            _ticketCommentService.AddComment(ticket, internalComment);
            return new AutomationActionRun(true, action, internalComment);
        }
    }
}
