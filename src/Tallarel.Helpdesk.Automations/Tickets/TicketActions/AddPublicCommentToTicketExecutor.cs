/*
 * Adds a public comment to a ticket as an automation action, built the same way as the internal
 * one except that the event's final flag is false. Targets become tickets through
 * ToUnclosedTicketConverter wrapped around the injected converter. The new TicketCommentAddedEvent
 * goes to the comment service and is also the run's event.
 */
using System.Linq;
using System.Collections.Generic;
using Tallarel.Helpdesk.Tickets.Comments;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Origin = Tallarel.Helpdesk.DomainModel.Origin;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class AddPublicCommentToTicketExecutor<T> : BaseTicketExecutor<T, AddPublicCommentToTicketAction>
    {
        private readonly Tallarel.HelpDesk.Domain.IOriginContext _originContext;
        private readonly ITicketCommentService _ticketCommentService;

        public AddPublicCommentToTicketExecutor(
            ITicketCommentService ticketCommentService,
            Tallarel.HelpDesk.Domain.IOriginContext originContext,
            ITargetConverter<T, Ticket> targetConverter)
            : base(new ToUnclosedTicketConverter<T>(targetConverter))
        {
            _ticketCommentService = ticketCommentService;
            _originContext = originContext;
        }

        protected override AutomationActionRun Execute(AddPublicCommentToTicketAction action, Ticket ticket)
        {
            // Deleted articles are dropped; the filter is deferred until ToList runs during event
            // construction.
            var referencedArticles = action.Articles.Where(x => !x.Deleted);

            // Null when no attachments are configured; otherwise each attachment becomes a new
            // File.
            List<File> addedFiles = null;
            if (action.Attachments != null)
            {
                addedFiles = action.Attachments
                    .Select(a => new File(a))
                    .ToList();
            }

            // The action's CommentSubject feeds both the text argument and ExtractSearchPhrases;
            // false marks the comment public.
            var publicComment = new TicketCommentAddedEvent(
                _originContext.Origin,
                ticket,
                action.CommentSubject,
                action.CommentSubject.ExtractSearchPhrases(),
                addedFiles,
                referencedArticles?.ToList(),
                false);

            _ticketCommentService.AddComment(ticket, publicComment);
            // The run reports success and carries the same event instance handed to the comment
            // service.
            return new AutomationActionRun(true, action, publicComment);
        }
    }
}
