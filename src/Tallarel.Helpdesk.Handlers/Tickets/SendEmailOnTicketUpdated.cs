/*
 * Emails people about a ticket update, but only when the update's events include an assignee
 * change. Handle loads the update's events and picks the single assignee-changed event.
 * SendEmailNotificationsOnAssigneeChanged then decides which of three templates to send.
 * TrySendNotification is shared by all three: a delegate fills the template data and names the
 * recipient through an out parameter, the template builds the message, and the message is sent.
 * For the old and new assignees, an outgoing stamp is also stored. One SaveChanges at the end
 * saves everything added during those sends.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.DomainCore.Security;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Persistence;
using Tallarel.Helpdesk.Email.Templates.AssigneeChanged;
using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.AdminNotification;
using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.NewAssigneeNotification;
using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.OldAssigneeNotification;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Email.Configuration;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class SendEmailOnTicketUpdated : IHandle<TicketUpdated>
    {
        #region Fields

        private readonly IUnitOfWork _unitOfWork;
        private readonly IEmailSender _emailSender;

        private readonly TicketAssigneeChangedAdminNotificationTemplate _aminNotificationTemplate;
        private readonly TicketAssigneeChangedOldAssigneeNotificationTemplate _oldAssigneeNotificationTemplate;
        private readonly TicketAssigneeChangedNewAssigneeNotificationTemplate _newAssigneeNotificationTemplate;

        private readonly IWithFormattingSanitizer _withFormattingSanitizer;
        private readonly IPureSanitizer _pureSanitizer;

        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly IUserService _userService;

        /// <summary>
        /// Built in the constructor from the email configuration and used only to put the ticket
        /// link into template data.
        /// </summary>
        private readonly UrlGenerator _urlGenerator;

        #endregion

        #region Methods

        public SendEmailOnTicketUpdated(
            IUnitOfWork unitOfWork,
            IEmailSender emailSender,
            ITicketEventRepository ticketEventRepository,
            IEmailStampRepository emailStampRepository,
            IUserService userService,
            IEmailConfiguration emialConfiguration,
            TicketAssigneeChangedAdminNotificationTemplate aminNotificationTemplate,
            TicketAssigneeChangedOldAssigneeNotificationTemplate oldAssigneeNotificationTemplate,
            TicketAssigneeChangedNewAssigneeNotificationTemplate newAssigneeNotificationTemplate,
            IWithFormattingSanitizer withFormattingSanitizer,
            IPureSanitizer pureSanitizer
            )
        {
            _unitOfWork = unitOfWork;
            _emailSender = emailSender;
            _ticketEventRepository = ticketEventRepository;
            _emailStampRepository = emailStampRepository;
            _userService = userService;

            _urlGenerator = new UrlGenerator(emialConfiguration);

            _aminNotificationTemplate = aminNotificationTemplate;
            _oldAssigneeNotificationTemplate = oldAssigneeNotificationTemplate;
            _newAssigneeNotificationTemplate = newAssigneeNotificationTemplate;

            _withFormattingSanitizer = withFormattingSanitizer;
            _pureSanitizer = pureSanitizer;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            // Loads only the events named by the update, keeps the assignee-changed ones, and uses
            // SingleOrDefault. With none the result is null and no mail is sent; with more than
            // one, SingleOrDefault throws InvalidOperationException.
            var assigneeChangedEvent = _ticketEventRepository
                .Get(new[] { new IdFilter(domainEvent.EventIds) }, new CreationDateOrder(ascending: true))
                .OfType<TicketAssigneeChangedEvent>()
                .SingleOrDefault();

            if (assigneeChangedEvent != null)
            {
                SendEmailNotificationsOnAssigneeChanged(domainEvent.Origin, assigneeChangedEvent);
            }
        }

        private void SendEmailNotificationsOnAssigneeChanged(Origin origin, TicketAssigneeChangedEvent assigneeChangedEvent)
        {
            // Example: user 5 moves a ticket from assignee 5 to assignee 7. Old assignee 5 made
            // the change, so no mail goes to them. New assignee 7 gets mail. No admin mail is
            // sent, because the new id is not null.
            if (HasValueAndIsNotOrigin(assigneeChangedEvent.OldAssigneeId, origin))
            {
                TrySendNotification(_oldAssigneeNotificationTemplate, GetOldAssigneeNotificationTeplateData, assigneeChangedEvent, addMessageStamp: true);
            }

            if (HasValueAndIsNotOrigin(assigneeChangedEvent.NewAssigneeId, origin))
            {
                TrySendNotification(_newAssigneeNotificationTemplate, GetNewAssigneeNotificationTemplateData, assigneeChangedEvent, addMessageStamp: true);
            }

            // Depends only on the ticket being left unassigned, not on who made the change. The
            // admin mail gets no stamp because addMessageStamp is false.
            if (assigneeChangedEvent.NewAssigneeId == null)
            {
                TrySendNotification(_aminNotificationTemplate, GetAdminNotificationTemplateData, assigneeChangedEvent, addMessageStamp: false);
            }

            // Called once after all possible sends, so the stamps from both assignee mails are
            // saved in one call.
            _unitOfWork.SaveChanges();
        }

        private bool HasValueAndIsNotOrigin(int? userId, Origin origin)
        {
            // True only when an id is present and the change did not come from that same user.
            // Origins that are not of type User never suppress the mail.
            return userId.HasValue && !(origin.Type == OriginType.User && origin.UserId == userId);
        }

        #region TrySendNotification

        private void TrySendNotification<TTemplateData>(
            ATicketAssigneeChangedNotificationTemplate<TTemplateData> template,
            GetTemplateDataDelegate<TTemplateData> getTemplateData,
            TicketAssigneeChangedEvent assigneeChangedEvent,
            bool addMessageStamp)
                where TTemplateData : AAssigneeChangedTemplateData
        {
            // Filled by getTemplateData through its out parameter. It is the addressee that the
            // stamp records.
            User to;
            var templateData = getTemplateData(assigneeChangedEvent, out to);
            var message = template.Produce(templateData);

            _emailSender.Send(message);

            // The stamp ties the recipient and the sent message's MessageId to the event that
            // caused it. It is created after Send, so a send that throws adds no stamp.
            if (addMessageStamp)
            {
                var stamp = new OutgoingEmailStamp(to, message.MessageId, assigneeChangedEvent);

                _emailStampRepository.Add(stamp);
            }
        }

        // Get Template Data

        private AssigneeChangedAdminNotificationTemplateData GetAdminNotificationTemplateData(TicketAssigneeChangedEvent @event, out User to)
        {
            // Reads OldAssigneeId.Value. This is reached only when NewAssigneeId is null, and it
            // expects the event to carry an old assignee; Nullable.Value throws
            // InvalidOperationException when there is none.
            var oldAssignee = _userService.Get(@event.OldAssigneeId.Value);

            // The recipient is the user whose id GetSuperadminId returns, not one of the
            // assignees.
            to = _userService.Get(_userService.GetSuperadminId());

            var templateData = GetTemplateDataBase<AssigneeChangedAdminNotificationTemplateData>(@event, to);

            templateData.OldAssignee = GetTemplateData(oldAssignee);

            return templateData;
        }

        private AssigneeChangedNewAssigneeNotificationTemplateData GetNewAssigneeNotificationTemplateData(TicketAssigneeChangedEvent @event, out User to)
        {
            to = _userService.Get(@event.NewAssigneeId.Value);

            // A ticket with no previous assignee gives null here. GetTemplateData then passes null
            // through as OldAssignee.
            var oldAssignee = @event.OldAssigneeId != null ? _userService.Get(@event.OldAssigneeId.Value) : null;

            var templateData = GetTemplateDataBase<AssigneeChangedNewAssigneeNotificationTemplateData>(@event, to);

            templateData.OldAssignee = GetTemplateData(oldAssignee);

            return templateData;
        }

        private AssigneeChangedOldAssigneeNotificationTemplateData GetOldAssigneeNotificationTeplateData(TicketAssigneeChangedEvent @event, out User to)
        {
            to = _userService.Get(@event.OldAssigneeId.Value);

            // Null when the ticket was unassigned. NewAssignee in the template data is then null
            // as well.
            var newAssignee = @event.NewAssigneeId != null ? _userService.Get(@event.NewAssigneeId.Value) : null;

            var templateData = GetTemplateDataBase<AssigneeChangedOldAssigneeNotificationTemplateData>(@event, to);

            templateData.NewAssignee = GetTemplateData(newAssignee);

            return templateData;
        }

        /// <summary>
        /// Fills the fields shared by all three templates. The `new()` constraint lets each caller
        /// get its own concrete data type back and then set the assignee fields on it.
        /// </summary>
        private TTemplateData GetTemplateDataBase<TTemplateData>(TicketAssigneeChangedEvent @event, User addressee)
            where TTemplateData : AAssigneeChangedTemplateData, new()
        {
            var ticket = @event.Ticket;
            var ticketUrl = _urlGenerator.GetTicketUri(ticket);

            var data = new TTemplateData
            {
                Addressee = GetAddresseeTemplateData(addressee),
                TicketDescription = _withFormattingSanitizer.Sanitize(ticket.Description),
                TicketDisplayId = ticket.DisplayId,
                TicketSubject = _pureSanitizer.Sanitize(ticket.Subject),
                TicketUrl = ticketUrl
            };

            return data;
        }

        private AssigneeTemplateData GetTemplateData(User assignee)
        {
            // Turns a missing user into a null template value instead of throwing.
            if (assignee == null)
            {
                return null;
            }

            return new AssigneeTemplateData
            {
                Name = assignee.FullName
            };
        }

        private System.Net.Mail.MailAddress GetAddresseeTemplateData(User user)
        {
            // The MailAddress constructor throws ArgumentNullException, ArgumentException or
            // FormatException when the user's email is null, empty or malformed. That exception
            // stops the send.
            return new System.Net.Mail.MailAddress(user.Email, user.FullName);
        }

        /// <summary>
        /// A custom delegate is needed because Func cannot declare an out parameter, and the
        /// recipient is returned through one.
        /// </summary>
        private delegate TTemplateData GetTemplateDataDelegate<TTemplateData>(TicketAssigneeChangedEvent @event, out User to);
        #endregion

        #endregion
    }
}
