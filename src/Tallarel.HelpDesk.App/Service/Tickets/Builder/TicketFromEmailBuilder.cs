/*
 * Turns an incoming e-mail into helpdesk data in one of three ways: a comment on an existing
 * ticket, a new ticket linked to an old one as its continuation, or a standalone new ticket. Each
 * path stores the origin on the shared origin context first and builds the description with the
 * HTML or plain-text builder. It saves the attachments plus the whole message as an .eml file,
 * resolves To and Cc addresses to users, registers them as watchers, and records an incoming
 * e-mail stamp when the message has an ID. Later steps read the sender back from the origin
 * context, so that call must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.App.Helper.Email;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.HelpDesk.App.Extensions.Utils.Email;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Builder;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Files.Exceptions;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Comments;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.nVision.Web.DomainCore.Logging;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder
{
    /// <summary>
    /// Creates tickets, follow-up tickets and comments from incoming e-mail; each public entry
    /// point sets the origin context first, so everything built afterwards is attributed to the
    /// sender as a user origin.
    /// </summary>
    internal class TicketFromEmailBuilder : ITicketFromEmailBuilder
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IUserEmailService _emailService;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly IFileRepository _fileRepository;
        private readonly FromHtmlDescriptionBuilder _fromHtmlDescriptionBuilder;
        private readonly FromPlainTextDescriptionBuilder _fromPlainTextDescriptionBuilder;
        private readonly IOriginContext _originContext;
        private readonly IPriorityRepository _priorityRepository;
        private readonly ITicketCommentService _ticketCommentService;
        private readonly ITicketLinkService _ticketLinkService;
        private readonly ITicketRepository _ticketRepository;
        private readonly IWatcherService _watcherService;
        private readonly ITicketApprovalService _ticketApprovalService;
        private readonly ILogger _logger;

        public TicketFromEmailBuilder(
            IOriginContext originContext,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            ITicketRepository ticketRepository,
            ITicketLinkService ticketLinkService,
            ITicketCommentService ticketCommentService,
            IEmailStampRepository emailStampRepository,
            IFileRepository fileRepository,
            FromHtmlDescriptionBuilder fromHtmlDescriptionBuilder,
            FromPlainTextDescriptionBuilder fromPlainTextDescriptionBuilder,
            IWatcherService watcherService,
            IUserEmailService emailService,
            ITicketApprovalService ticketApprovalService,
            ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.Get();
            _originContext = originContext;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _ticketRepository = ticketRepository;
            _ticketLinkService = ticketLinkService;
            _ticketCommentService = ticketCommentService;
            _emailStampRepository = emailStampRepository;
            _fileRepository = fileRepository;
            _fromHtmlDescriptionBuilder = fromHtmlDescriptionBuilder;
            _fromPlainTextDescriptionBuilder = fromPlainTextDescriptionBuilder;
            _watcherService = watcherService;
            _emailService = emailService;
            _ticketApprovalService = ticketApprovalService;
        }

        /// <summary>
        /// Watchers are added before the comment is built, so that only the newly added ones are
        /// passed to the comment service; the stamp, when written, points at the comment event.
        /// </summary>
        public void AddCommentFromMessage(Ticket ticket, User sender, IncomingEmailMessage message)
        {
            SetOriginContext(sender);
            
            var watchers = AddWatchers(ticket, GetRecipients(message));

            var comment = AddComment(ticket, message, watchers);

            if (!string.IsNullOrEmpty(message.MessageId))
            {
                _emailStampRepository.Add(
                    new TicketEmailStamp(
                        EmailStampDirection.Incoming,
                        sender,
                        null,
                        message.MessageId,
                        comment));
            }
        }

        public void AddFollowUpTicketFromMessage(Ticket ticket, User sender, IncomingEmailMessage message)
        {
            SetOriginContext(sender);
            
            // The follow-up takes the old ticket's subject, falling back to the message subject
            // when that is empty.
            var followUpTicket = AddNewTicket(sender, message, ticket.Subject);

            _ticketLinkService.Add(new TicketLink(
                _originContext.Origin.User,
                TicketLinkType.Continuation,
                ticket,
                followUpTicket));

            // The stamp is tied to the new ticket's creation event, and Single() throws unless the
            // ticket holds exactly one TicketCreatedEvent.
            if (!string.IsNullOrEmpty(message.MessageId))
            {
                _emailStampRepository.Add(
                    new TicketEmailStamp(
                        EmailStampDirection.Incoming,
                        sender,
                        null,
                        message.MessageId,
                        followUpTicket.Events.OfType<TicketCreatedEvent>().Single()));
            }

            // On this path watchers are added only after the ticket, link and stamp exist, and the
            // list of newly added watchers is not used.
            AddWatchers(followUpTicket, GetRecipients(message));
        }

        public void AddNewTicketFromMessage(User sender, IncomingEmailMessage message)
        {
            SetOriginContext(sender);
            var ticket = AddNewTicket(sender, message);
            // The new-ticket path adds watchers before writing the stamp, and the stamp is skipped
            // when the message has no ID.
            AddWatchers(ticket, GetRecipients(message));

            if (!string.IsNullOrEmpty(message.MessageId))
            {
                _emailStampRepository.Add(
                    new TicketEmailStamp(
                        EmailStampDirection.Incoming,
                        sender,
                        null,
                        message.MessageId,
                        ticket.Events.OfType<TicketCreatedEvent>().Single()));
            }
        }

        /// <summary>
        /// Attachments are stored first, and then the raw message as an .eml file ordered after
        /// them; e.g. with two stored attachments the .eml gets Order 2. Unlike AddNewTicket,
        /// bypassSizeLimit is left false here, and a rejected .eml is simply left out.
        /// </summary>
        private TicketCommentAddedEvent AddComment(Ticket parent, IncomingEmailMessage message, IEnumerable<User> newWatchers)
        {
            var (descriptionPlain, descriptionHtml, attachments) = FormatTicketDescription(message);

            var comment = new TicketCommentAddedEvent(
                _originContext.Origin,
                parent,
                descriptionPlain,
                descriptionHtml,
                AddAttachments(attachments),
                null,
                false);

            var emlBytes = message.ToEml();
            var emlFile = AddFile(emlBytes, message.Subject + ".eml", comment.Attachments.Count);
            if (emlFile != null)
            {
                comment.Attachments.Add(emlFile);
            }

            // The comment is handed to the comment service only once its attachment list is
            // complete.
            _ticketCommentService.AddComment(parent, comment, newWatchers);

            return comment;
        }

        /// <summary>
        /// A null list gives no files. Order is the count of files kept so far, so rejected files
        /// leave no gaps: of three attachments with the second rejected, the other two get Order 0
        /// and 1.
        /// </summary>
        private List<File> AddAttachments(IEnumerable<MailAttachment> attachments)
        {
            var createdAttachments = new List<File>();

            foreach (var attachment in attachments ?? Enumerable.Empty<MailAttachment>())
            {
                var file = AddFile(attachment, createdAttachments.Count);
                if (file != null)
                {
                    createdAttachments.Add(file);
                }
            }
            return createdAttachments;
        }

        private File AddFile(MailAttachment attachment, int idx)
        {
            return TryAddFile(attachment.Filename, idx, () =>
            {
                // The content is expected to be base64; a malformed string throws FormatException,
                // which TryAddFile does not catch.
                var attachmentContent = Convert.FromBase64String(attachment.Content);
                return _fileRepository.Add(attachment.Filename, attachmentContent);
            });
        }

        private File AddFile(byte[] content, string fileName, int idx, bool bypassSizeLimit = false)
        {
            return TryAddFile(fileName, idx, () =>
            {
                return _fileRepository.Add(fileName, content, bypassSizeLimit);
            });
        }

        /// <summary>
        /// Only InvalidFileContentException is caught: it is logged as a warning and null is
        /// returned, which every caller treats as skipping that file. Other exceptions propagate,
        /// and Order is set only on files that were added.
        /// </summary>
        private File TryAddFile(string fileName, int idx, Func<File> addFile)
        {
            try
            {
                var file = addFile();
                file.Order = (short)idx;

                return file;
            }
            catch (InvalidFileContentException e)
            {
                _logger.Warn(e, $"Attachment '{fileName}' of an incoming email was rejected and skipped");
                return null;
            }
        }

        /// <summary>
        /// The sender is passed as both requester arguments, with the default category and
        /// priority. A non-empty ticketSubject overrides the message subject.
        /// </summary>
        private Ticket AddNewTicket(User requester, IncomingEmailMessage message, string ticketSubject = null)
        {
            var (descriptionPlain, descriptionHtml, attachments) = FormatTicketDescription(message);

            var ticket = new Ticket(
                requester,
                requester,
                string.IsNullOrEmpty(ticketSubject) ? message.Subject : ticketSubject,
                descriptionPlain, 
                descriptionHtml,
                _categoryRepository.Default,
                _priorityRepository.Default,
                MailAddressHelper.GetEmailAddresses(message.To),
                MailAddressHelper.GetEmailAddresses(message.Cc))
            {
                Attachments = AddAttachments(attachments)
            };

            var emlBytes = message.ToEml();
            // The .eml is added with the size limit bypassed and is ordered after the stored
            // attachments.
            var emlAttachment = AddFile(emlBytes, message.Subject + ".eml", ticket.Attachments.Count, true);
            if (emlAttachment != null)
            {
                ticket.Attachments.Add(emlAttachment);
            }

            // The default category's approval template is applied before the ticket is added to
            // the repository.
            if (ticket.Category?.ApprovalTemplate != null)
            {
                _ticketApprovalService.FillTicket(ticket, ticket.Category.ApprovalTemplate);
            }

            _ticketRepository.Add(ticket);

            return ticket;
        }

        /// <summary>
        /// Where has a side effect, so ToList forces each watcher to be offered to the watcher
        /// service exactly once; without it, each later enumeration would call Add again. Only the
        /// users the service reported as added are returned.
        /// </summary>
        private IEnumerable<User> AddWatchers(Ticket ticket, IEnumerable<User> watchers)
        {
            return watchers
                .Where(watcher => _watcherService.Add(ticket, watcher))
                .ToList();
        }

        /// <summary>
        /// Without HTML content, the first element is the plain-text builder's output, the second
        /// the unmodified text, and attachments pass through as is, possibly null. With HTML, the
        /// attachments are copied into a new list that is both given to the HTML builder and
        /// returned, so the files stored are whatever that list holds after Build.
        /// </summary>
        private (string plain, string html, IEnumerable<MailAttachment> attachments) FormatTicketDescription(IncomingEmailMessage message)
        {
            if (string.IsNullOrEmpty(message.ContentHtml))
            {
                return (_fromPlainTextDescriptionBuilder.Build(message.Content), message.Content, message.Attachments);
            }

            var attachments = message.Attachments != null ? message.Attachments.ToList() : new List<MailAttachment>();
            return (
                _fromHtmlDescriptionBuilder.Build(message.ContentHtml, attachments),
                message.ContentHtml.ExtractSearchPhrases(),
                attachments);
        }

        private User[] GetRecipients(IncomingEmailMessage message)
        {
            // Null To or Cc counts as empty, and Union drops raw strings that appear in both lists
            // before they are parsed and resolved to users.
            var rawRecipients = (message.To ?? Enumerable.Empty<string>()).Union(message.Cc ?? Enumerable.Empty<string>());
            var casualRecipients = MailAddressHelper.GetEmailAddresses(rawRecipients);
            var recipients = _emailService.GetRecipientsUsers(casualRecipients);

            return recipients.ToArray();
        }

        /// <summary>
        /// Replaces the origin on the shared context for each message; AddComment and the
        /// continuation link read it afterwards.
        /// </summary>
        private void SetOriginContext(User sender)
        {
            _originContext.Origin = new Origin(OriginType.User)
            {
                User = sender
            };
        }
    }
}
