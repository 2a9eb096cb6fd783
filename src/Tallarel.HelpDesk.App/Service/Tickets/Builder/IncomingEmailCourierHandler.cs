/*
 * Decides what an incoming mail becomes. It first drops mails already processed and replies to the
 * service's other outgoing mails, then resolves the sender. Each of three sender failures raises
 * its own event on the event bus instead of building anything. A valid sender's mail becomes a new
 * ticket when it references none, a follow-up ticket when the referenced ticket is closed, and
 * otherwise a comment on that ticket.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Exceptions;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Handlers.Courier.Email;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Builder;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder
{
    /// <summary>
    /// Turns a mail that nVision received into a ticket, a follow-up ticket (reply to a closed
    /// ticket) or a comment; a sender that is no single active user raises the error event that
    /// notifies the administrators instead.
    /// </summary>
    internal class IncomingEmailCourierHandler : IIncomingEmailCourierHandler
    {
        private readonly IEmailDbContext _emailDbContext;
        private readonly IUserEmailService _userEmailService;
        private readonly ITicketFromEmailBuilder _ticketBuilder;
        private readonly IEventBus _eventBus;
        private readonly ILogger _logger;

        public IncomingEmailCourierHandler(
            IEmailDbContext emailDbContext,
            IUserEmailService userEmailService,
            ITicketFromEmailBuilder ticketBuilder,
            IEventBus eventBus,
            ILoggerFactory loggerFactory)
        {
            _emailDbContext = emailDbContext;
            _userEmailService = userEmailService;
            _ticketBuilder = ticketBuilder;
            _eventBus = eventBus;
            _logger = loggerFactory.Get();
        }

        public void OnNewMessage(IncomingEmailMessage message)
        {
            // This check comes first, so a mail delivered twice creates nothing the second time.
            if (_emailDbContext.IsAlreadyProcessed(message))
            {
                _logger.Info($"Incoming email '{message.MessageId}' was already processed");
                return;
            }

            // Replies to the service's own error, user, SLA and absence mails make no ticket.
            if (_emailDbContext.ReferencesOtherOutgoingEmailStamps(message))
            {
                _logger.Info($"Incoming email '{message.MessageId}' answers a mail that belongs to no ticket");
                return;
            }

            Helpdesk.DomainModel.Users.User sender;
            try
            {
                // Each exception below ends the handling after raising one event, so an unresolved
                // sender never gets a ticket or comment.
                sender = _userEmailService.GetSenderAndValidate(message);
            }
            catch (SenderNotFoundException)
            {
                _eventBus.Trigger(new MessageFromUnknownUser(message.From, message.Subject, message.Content));
                return;
            }
            catch (AddressMatchingMultipleUsersException)
            {
                _eventBus.Trigger(new MessageFromAddressMatchingMultipleUsers(message.From, message.Subject, message.Content));
                return;
            }
            catch (AccessDeniedException e)
            {
                // Unlike the other two cases, this event carries the user's id, taken from the
                // exception, rather than the From address.
                _eventBus.Trigger(new MessageFromDisabledOrNotActivatedUser(e.User.Id, message.Subject, message.Content));
                return;
            }

            // A null result means the mail refers to no ticket, and a new ticket is built.
            var ticket = _emailDbContext.GetReferencedTicket(message);
            if (ticket == null)
            {
                _ticketBuilder.AddNewTicketFromMessage(sender, message);
            }
            else if (ticket.Status == TicketStatus.Closed)
            {
                // A closed ticket takes no comment. Instead, the builder gets the old ticket along
                // with the sender and the mail to make a follow-up.
                _ticketBuilder.AddFollowUpTicketFromMessage(ticket, sender, message);
            }
            else
            {
                _ticketBuilder.AddCommentFromMessage(ticket, sender, message);
            }
        }
    }
}
