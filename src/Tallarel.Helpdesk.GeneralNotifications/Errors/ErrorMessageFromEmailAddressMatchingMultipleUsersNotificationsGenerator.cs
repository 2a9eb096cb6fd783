/*
 * Handles a message whose From address matches more than one user by sending two emails. The super
 * admin receives the address, subject and content, and the sender address receives a reply saying
 * no ticket could be created. No user is resolved for the sender, so both template data objects
 * carry only the raw address. The admin email goes through the base class's ProcessAdminOrAgent
 * and StoreNotification, while the reply is passed straight to a second generator built for
 * CannotCreateTicketSenderTemplateData.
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
    public class ErrorMessageFromEmailAddressMatchingMultipleUsersNotificationsGenerator : ANotificationsGenerator<MessageFromEmailAddressMatchingMultipleUsersTemplateData>
    {
        /// <summary>
        /// Generator for the reply to the sender, kept apart from the base class's generator
        /// because it takes a different template data type.
        /// </summary>
        private readonly IHDEmailGenerator<CannotCreateTicketSenderTemplateData> _cannotCreateTicketGenerator;
        private readonly INotificationRepository _notificationRepository;
        private readonly IUserService _userService;

        public ErrorMessageFromEmailAddressMatchingMultipleUsersNotificationsGenerator(
            IUserService userService,
            IHDEmailGenerator<MessageFromEmailAddressMatchingMultipleUsersTemplateData> emailGenerator,
            IHDEmailGenerator<CannotCreateTicketSenderTemplateData> cannotCreateTicketGenerator,
            INotificationRepository notificationRepository) : base(emailGenerator)
        {
            _userService = userService;
            _cannotCreateTicketGenerator = cannotCreateTicketGenerator;
            _notificationRepository = notificationRepository;
        }

        public void CreateNotifications(MessageFromAddressMatchingMultipleUsers messageFromEmailAddressMatchingMultipleUsers)
        {
            var templateData = new MessageFromEmailAddressMatchingMultipleUsersTemplateData
            {
                From = messageFromEmailAddressMatchingMultipleUsers.FromEmailAddress,
                Subject = messageFromEmailAddressMatchingMultipleUsers.Subject,
                Content = messageFromEmailAddressMatchingMultipleUsers.Content,
                SuperAdmin = _userService.Get(_userService.GetSuperAdminId())
            };

            // Only From is set and Receiver is left unassigned, as the address identifies no
            // single user.
            var templateDataCannotCreateTicket = new CannotCreateTicketSenderTemplateData
            {
                From = messageFromEmailAddressMatchingMultipleUsers.FromEmailAddress,
            };

            ProcessAdminOrAgent<MessageFromEmailAddressMatchingMultipleUsersTemplate>(templateData.SuperAdmin, templateData, NotificationType.ErrorMessageFromEmailAddressMatchingMultipleUsers_RootAdmin);

            // Runs after the admin email; this reply is not routed through StoreNotification.
            _cannotCreateTicketGenerator.Process<CannotCreateTicketSenderTemplate>(templateDataCannotCreateTicket, NotificationType.ErrorCannotCreateTicketFromEmailMessage_Sender);
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver, MessageFromEmailAddressMatchingMultipleUsersTemplateData templateData,
            NotificationType notificationType)
        {
            // The stored notification keeps the ambiguous address string rather than a user.
            var notification = new DomainModel.Notifications.Errors.ErrorMessageFromEmailAddressMatchingMultipleUsers(receiver, templateData.From);
            _notificationRepository.Add(notification);
        }
    }
}
