/*
 * Turns an incoming email into either a new ticket or a comment on an existing one. The sender is
 * looked up by the From address, and the origin context is set to that user before anything is
 * created, because the comment path reads the origin from it. The parent ticket is found by
 * matching In-Reply-To, then References, against stored email stamps; a reply to a closed ticket
 * opens a new linked ticket instead of a comment. Each outcome ends by storing a stamp that ties
 * the message id to the created event.
 */
namespace Tallarel.Helpdesk.Email.Incoming
{
    using System;
    using System.Linq;
    using System.Net.Mail;

    using Tallarel.Helpdesk.CategoriesAndPriorities;
    using Tallarel.Helpdesk.DomainCore.Email.Message;
    using Tallarel.Helpdesk.DomainCore.OriginContext;
    using Tallarel.Helpdesk.DomainCore.Security;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Email.Incoming.Exceptions;
    using Tallarel.Helpdesk.Email.Persistence;
    using File = Tallarel.Helpdesk.DomainModel.Files.File;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.Files;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.Helpdesk.Tickets.Comments;
    using Tallarel.Helpdesk.Users;

    internal class TicketFromEmailBuilder : ITicketFromEmailBuilder
    {
        private readonly IOriginContext _originContext;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IPriorityRepository _priorityRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly ITicketCommentService _ticketCommentService;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly IUserService _userService;
        private readonly IPureSanitizer _pureSanitizer;
        private readonly IFileRepository _fileRepository;

        public TicketFromEmailBuilder(
            IOriginContext originContext,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            ITicketRepository ticketRepository,
            ITicketCommentService ticketCommentService,
            IEmailStampRepository emailStampRepository,
            IUserService userService,
            IPureSanitizer pureSanitizer,
            IFileRepository fileRepository)
        {
            _originContext = originContext;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _ticketRepository = ticketRepository;
            _ticketCommentService = ticketCommentService;
            _emailStampRepository = emailStampRepository;
            _userService = userService;
            _pureSanitizer = pureSanitizer;
            _fileRepository = fileRepository;
        }

        /// <summary>
        /// Adds a new ticket or a comment to an existing ticket.
        /// There is no way to clear the origin context.
        /// </summary>
        /// <param name="message">The IncomingEmailMessage, created from a MIME message containing a ticket creation request or a comment request.</param>
        public void AddTicketOrCommentFromMessage(IncomingEmailMessage message)
        {
            // Runs first: an unknown, ambiguous, disabled or inactive sender throws here, before
            // any file, ticket or comment is stored.
            var sender = this.SetOriginContext(message.From);
            var parent = this.GetParentTicket(message);

            // If a parent ticket is found and it's closed, add a new ticket linked with it
            if (parent != null && parent.Status == TicketStatus.Closed)
            {
                var ticket = this.AddNewTicket(sender, message, parent);
                // The new ticket must hold exactly one TicketCreatedEvent when stamped, since
                // Single throws otherwise.
                _emailStampRepository.Add(new Helpdesk.DomainModel.Email.IncomingEmailStamp(sender, message.MessageId, ticket.Events.OfType<TicketCreatedEvent>().Single()));
                return;
            }
            else if (parent != null)
            {
                var comment = this.AddComment(parent, message);
                _emailStampRepository.Add(new Helpdesk.DomainModel.Email.IncomingEmailStamp(sender, message.MessageId, comment));
                return;
            }

            // If no parent ticket is found, add a new ticket
            var newTicket = this.AddNewTicket(sender, message);
            _emailStampRepository.Add(new Helpdesk.DomainModel.Email.IncomingEmailStamp(sender, message.MessageId, newTicket.Events.OfType<TicketCreatedEvent>().Single()));
        }

        private User SetOriginContext(string from)
        {
            // MailAddress parses the header value, reducing a form like Name <address> to the bare
            // address, and throws on a malformed or empty value.
            var address = new MailAddress(@from);
            var sender = this.GetSender(address);
            this._originContext.Origin = new Origin(OriginType.EmailReceived) { UserId = sender.Id };

            return sender;
        }

        private Ticket AddNewTicket(User requester, IncomingEmailMessage message, Ticket previous = null)
        {
            // Attachments are stored as files before the ticket is built; a null attachment list
            // gives the ticket a null list rather than an empty one.
            var attachments = message.Attachments == null ? null : message.Attachments.Select(this.AddFile).ToList();

            // A follow-up to a closed ticket keeps the previous ticket's subject, not the email's;
            // category and priority come from the repositories' defaults.
            var ticket = new Ticket(
                requester,
                requester,
                previous == null ? message.Subject : previous.Subject,
                this.FormatTicketDescription(message.Content),
                _categoryRepository.Default,
                _priorityRepository.Default)
            {
                Attachments = attachments
            };

            // The two-argument Add links the new ticket to the closed one it follows.
            if (previous != null)
            {
                _ticketRepository.Add(ticket, previous);
            }
            else
            {
                _ticketRepository.Add(ticket);
            }

            return ticket;
        }

        private File AddFile(IncomingEmailMessage.Attachment attachment)
        {
            // Attachment content arrives as base64 text; invalid input makes FromBase64String
            // throw FormatException, which stops processing of the email.
            var fileContent = Convert.FromBase64String(attachment.Content);
            var file = _fileRepository.Add(attachment.Filename, fileContent);

            return file;
        }

        private TicketCommentAddedEvent AddComment(Ticket parent, IncomingEmailMessage message)
        {
            // Uses the origin set by SetOriginContext, so this must run after it; attachments
            // follow the same null-or-stored-files rule as new tickets.
            var commentEvent = new TicketCommentAddedEvent(
                _originContext.Origin,
                parent,
                this.FormatTicketDescription(message.Content),
                message.Attachments == null ? null : message.Attachments.Select(this.AddFile).ToList(),
                null,
                false);

            _ticketCommentService.AddComment(parent, commentEvent);

            return commentEvent;
        }

        private string FormatTicketDescription(string emailBody)
        {
            var sanitizedReply = _pureSanitizer.Sanitize(emailBody);
            // Splits on \n only, so each line becomes one paragraph: a sanitized body Hi\nThanks
            // gives <p>Hi</p><p>Thanks</p>, with \r\n the \r stays inside each paragraph, and an
            // empty body still yields <p></p>.
            var paragraphs = sanitizedReply.Split(new[] { "\n" }, StringSplitOptions.None);

            return string.Concat(paragraphs.Select(line => string.Format(@"<p>{0}</p>", line)));
        }

        private Ticket GetParentTicket(IncomingEmailMessage message)
        {
            if (message == null)
            {
                throw new ArgumentException(@"Argument null or empty", "message");
            }

            // In-Reply-To is tried first; References is queried only when that finds no ticket,
            // and null from both means a new ticket.
            var parent = _emailStampRepository.GetTicketWithMessageId(message.InReplyTo)
                       ?? _emailStampRepository.GetTicketWithMessageId(message.References);

            return parent;
        }

        private User GetSender(MailAddress address)
        {
            User user;
            try
            {
                // Deleted users are ignored and the address is compared without regard to case;
                // SingleOrDefault throws InvalidOperationException when more than one user
                // matches, reported here as an ambiguous address.
                user = _userService.GetUsers().SingleOrDefault(
                   u => !u.Deleted && u.Email.ToLower().Equals(address.Address.ToLower(), StringComparison.OrdinalIgnoreCase));
            }
            catch (InvalidOperationException)
            {
                throw new AddressMatchingMultipleUsersException();
            }

            if (user == null)
            {
                throw new SenderNotFoundException();
            }

            // Checked only after a unique match, so a disabled user is reported with the user
            // attached rather than as not found.
            if (!user.Enabled || !user.Activated)
            {
                throw new AccessDeniedException(user);
            }

            return user;
        }
    }
}
