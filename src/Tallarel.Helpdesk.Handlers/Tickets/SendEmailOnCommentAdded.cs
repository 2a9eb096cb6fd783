/*
 * Notifies people by email when a ticket comment is added. Handle loads the comment event by the
 * event's CommentId and skips internal comments. For any other comment, the notification generator
 * yields the emails, and each email gets an outgoing email stamp linking its addressee, message id
 * and comment before it is sent. Changes are saved once after all emails are sent, and a
 * NotFoundException for the ticket event is logged at Info level instead of failing the handler.
 */
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Persistence;
using Tallarel.Helpdesk.Email.Templates.CommentAdded;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class SendEmailOnCommentAdded : IHandle<TicketCommentAdded>
    {
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ILogger _logger;
        private readonly IEmailSender _emailSender;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly IUserService _userService;
        private readonly CommentNotificationGenerator _notificationGenerator;

        public SendEmailOnCommentAdded(ILoggerFactory loggerFactory, IEmailSender emailSender, ITicketEventRepository ticketEventRepository, 
                                           IUnitOfWork unitOfWork, IEmailStampRepository emailStampRepository, IUserService userService,
                                           CommentNotificationGenerator notificationGenerator)
        {
            _logger = loggerFactory.Get();
            _emailSender = emailSender;
            _ticketEventRepository = ticketEventRepository;
            _unitOfWork = unitOfWork;
            _emailStampRepository = emailStampRepository;
            _userService = userService;
            _notificationGenerator = notificationGenerator;
        }

        public void Handle(TicketCommentAdded ticketCommentAdded)
        {
            try
            {
                var comment = (DomainModel.TicketEvents.TicketCommentAddedEvent)_ticketEventRepository.Get(ticketCommentAdded.CommentId);
                // Internal comments return before any email is generated or anything is saved.
                if (comment.IsInternal) {
                    return;
                }

                var outgoingEmails = _notificationGenerator.GenerateAllEmails(comment);

                foreach (var email in outgoingEmails) {
                    // GetAddressee throws unless the To address matches exactly one user; that
                    // stops the loop, and SaveChanges is then skipped even for emails already
                    // sent.
                    var emailStamp = new OutgoingEmailStamp(email.GetAddressee(_userService), email.MessageId, comment);
                    _emailStampRepository.Add(emailStamp);
                    _emailSender.Send(email);
                }

                // A single SaveChanges commits the stamps for every email, and it still runs when
                // the generator yields no emails.
                _unitOfWork.SaveChanges();
            }
            catch (NotFoundException<DomainModel.TicketEvents.TicketEvent> exception)
            {
                _logger.Info(exception.Msg);
                _logger.Info(exception);
            }
        }
    }
}
