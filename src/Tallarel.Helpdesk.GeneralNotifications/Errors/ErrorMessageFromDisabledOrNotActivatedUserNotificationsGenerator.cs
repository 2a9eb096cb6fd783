/*
 * Handles a message from a user who is disabled or not activated by sending two emails. One goes
 * to the super admin describing the message, and one goes back to the sender saying no ticket
 * could be created. The admin email goes through the base class's ProcessAdminOrAgent, with
 * StoreNotification as this class's storage step. The sender email is handed directly to a
 * separate generator for CannotCreateTicketSenderTemplateData.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Generators;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Email.Templates.Errors;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Errors
{
    public class ErrorMessageFromDisabledOrNotActivatedUserNotificationsGenerator : ANotificationsGenerator<MessageFromDisabledOrNotActivatedUserTemplateData>
    {
        /// <summary>
        /// Second email generator, used only for the reply to the sender; the base class holds the
        /// generator for the admin template.
        /// </summary>
        private readonly IHDEmailGenerator<CannotCreateTicketSenderTemplateData> _cannotCreateTicketGenerator;
        private readonly INotificationRepository _notificationRepository;
        private readonly IUserService _userService;

        public ErrorMessageFromDisabledOrNotActivatedUserNotificationsGenerator(
            IUserService userService,
            IHDEmailGenerator<MessageFromDisabledOrNotActivatedUserTemplateData> emailGenerator,
            IHDEmailGenerator<CannotCreateTicketSenderTemplateData> cannotCreateTicketGenerator,
            INotificationRepository notificationRepository) : base(emailGenerator)
        {
            _userService = userService;
            _cannotCreateTicketGenerator = cannotCreateTicketGenerator;
            _notificationRepository = notificationRepository;
        }

        public void CreateNotifications(MessageFromDisabledOrNotActivatedUser messageFromDisabledOrNotActivatedUser)
        {
            // Uses GetWithDeleted rather than Get, so the sender's user record is still found when
            // it has been deleted.
            var disabledOrNonActivatedUser = _userService.GetWithDeleted(messageFromDisabledOrNotActivatedUser.DisabledOrNotActivatedUserId);
            var templateData = new MessageFromDisabledOrNotActivatedUserTemplateData
            {
                Sender = disabledOrNonActivatedUser,
                Subject = messageFromDisabledOrNotActivatedUser.Subject,
                Content = messageFromDisabledOrNotActivatedUser.Content,
                SuperAdmin = _userService.Get(_userService.GetSuperAdminId())
            };

            // Unlike the unknown-address and multiple-match cases, the sender here is a known
            // user, so both the address and the user itself are set on the reply data.
            var templateDataCannotCreateTicket = new CannotCreateTicketSenderTemplateData
            {
                From = disabledOrNonActivatedUser.Email,
                Receiver = disabledOrNonActivatedUser
            };

            ProcessAdminOrAgent<MessageFromDisabledOrNotActivatedUserTemplate>(templateData.SuperAdmin, templateData, NotificationType.ErrorMessageFromDisabledOrNotActivatedUser_RootAdmin);

            // Called directly on the second generator, not through ProcessAdminOrAgent, so this
            // reply does not pass through this class's StoreNotification.
            _cannotCreateTicketGenerator.Process<CannotCreateTicketSenderTemplate>(templateDataCannotCreateTicket, NotificationType.ErrorCannotCreateTicketFromEmailMessage_Sender);
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver, MessageFromDisabledOrNotActivatedUserTemplateData templateData,
            NotificationType notificationType)
        {
            // Stores the disabled or non-activated user as the notification's sender.
            var notification = new DomainModel.Notifications.Errors.ErrorMessageFromDisabledOrNotActivatedUser(receiver, templateData.Sender);
            _notificationRepository.Add(notification);
        }
    }
}
