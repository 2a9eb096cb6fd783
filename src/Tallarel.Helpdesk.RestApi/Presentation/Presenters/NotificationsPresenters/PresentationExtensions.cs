/*
 * Dispatches a domain notification to the presenter for its concrete type and returns the REST
 * resource. The choice is made by the notification's Type value, not by its runtime class. Most
 * cases cast with as and call the static ToRest extension of the matching presenter class.
 * Category and priority changes go through the IPresenterFacade passed in, and plain ticket
 * request notifications use ToTicketRest. The created-ticket error uses the generic conversion
 * into SimpleNotification. Null input gives null, and any unlisted Type throws.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters
{
    using System;
    using DomainModel.Notifications;
    using DomainModel.Notifications.Absences;
    using DomainModel.Notifications.Automations;
    using DomainModel.Notifications.Errors;
    using DomainModel.Notifications.ServiceLevelAgreements;
    using DomainModel.Notifications.Tickets;
    using DomainModel.Notifications.Watchers;
    using Presenters.NotificationsPresenters.Absences;
    using Presenters.NotificationsPresenters.Automations;
    using Presenters.NotificationsPresenters.Error;
    using Presenters.NotificationsPresenters.ServiceLevelAgreements;
    using Presenters.NotificationsPresenters.Tickets;
    using Presenters.NotificationsPresenters.Watchers;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

    public static class PresentationExtensions
    {
        /// <summary>
        /// The Type value and the runtime class must agree. Each case casts with as, which yields
        /// null on a mismatch, and the chosen presenter then receives that null instead of a
        /// notification. Every branch's specific resource is returned as the REST base
        /// Notification.
        /// </summary>
        public static RestModels.Resources.Notifications.Notification PresentNotification(this IPresenterFacade presenter, Notification notification)
        {
            // A null notification yields a null resource rather than an exception, so callers can
            // pass optional notifications straight through.
            if (notification == null)
                return null;

            // Several Type values share one domain class, so cases are grouped. For example,
            // AssigneeChanged, AssigneeChangedNewAssignee and AssigneeChangedSelf all go to
            // TicketAssigneeChangedNotification.ToRest.
            switch (notification.Type)
            {
                case NotificationType.Generic:
                case NotificationType.Ticket:
                case NotificationType.AssignmentFailed:
                case NotificationType.AssignmentFailedSelf:
                    // Generic, Ticket and both assignment-failed types are presented as a
                    // ticket-created notification.
                    return (notification as TicketCreatedNotification).ToRest();

                case NotificationType.AssignmentSuccessful:
                case NotificationType.AssignmentSuccessfulSelf:
                    return (notification as TicketAssignmentSuccessfulNotification).ToRest();

                case NotificationType.AssigneeSet:
                case NotificationType.AssigneeSetSelf:
                    return (notification as TicketAssigneeSetNotification).ToRest();

                case NotificationType.AssigneeChanged:
                case NotificationType.AssigneeChangedNewAssignee:
                case NotificationType.AssigneeChangedSelf:
                    return (notification as TicketAssigneeChangedNotification).ToRest();

                case NotificationType.AssigneeRemoved:
                case NotificationType.AssigneeRemovedSelf:
                case NotificationType.AssigneeRemovedOldAssignee:
                    return (notification as TicketAssigneeRemovedNotification).ToRest();

                case NotificationType.RequesterChanged:
                case NotificationType.RequesterChangedNewRequester:
                case NotificationType.RequesterChangedSelf:
                    return (notification as TicketRequesterChangedNotification).ToRest();

                // These six types, including the watched-ticket and transferred-ticket events, all
                // share the automation status change class and its presenter.
                case NotificationType.TicketStatusChangedByAutomation:
                case NotificationType.TicketStatusChangedToClosedByAutomation:
                case NotificationType.UserCreatedTicket:
                case NotificationType.WatchedTicketAssigned:
                case NotificationType.WatchedTicketClosed:
                case NotificationType.AssignedTicketTransferred:
                    return (notification as TicketStatusChangedByAutomationNotification).ToRest();

                case NotificationType.TicketStatusChangedByUser:
                case NotificationType.TicketStatusChangedToClosedByUser:
                case NotificationType.WatchedUserCreatedTicket:
                case NotificationType.WatchedTicketAssignedToUser:
                case NotificationType.WatchedTicketTransferredToUser:
                case NotificationType.AssignedTicketStatusChanged:
                    return (notification as TicketStatusChangedByUserNotification).ToRest();

                // Category and priority changes call presenter.Present with the domain and REST
                // types spelled out, rather than a static ToRest. The presenter classes for these
                // types take an injected category or priority presenter, which a static extension
                // would not have.
                case NotificationType.TicketCategoryChangedByAutomation:
                    return presenter.Present<TicketCategoryChangedByAutomationNotification, RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByAutomationNotification>((notification as TicketCategoryChangedByAutomationNotification));

                case NotificationType.TicketPriorityChangedByAutomation:
                    return presenter.Present<TicketPriorityChangedByAutomationNotification, RestModels.Resources.Notifications.Tickets.TicketPriorityChangedByAutomationNotification>((notification as TicketPriorityChangedByAutomationNotification));

                // Subject changes, unlike category and priority changes, use a static ToRest
                // extension.
                case NotificationType.TicketSubjectChangedByAutomation:
                    return (notification as TicketSubjectChangedByAutomationNotification).ToRest();

                case NotificationType.TicketCategoryChangedByUser:
                    return presenter.Present<TicketCategoryChangedByUserNotification, RestModels.Resources.Notifications.Tickets.TicketCategoryChangedByUserNotification>((notification as TicketCategoryChangedByUserNotification));

                case NotificationType.TicketPriorityChangedByUser:
                    return presenter.Present<TicketPriorityChangedByUserNotification, RestModels.Resources.Notifications.Tickets.TicketPriorityChangedByUserNotification>((notification as TicketPriorityChangedByUserNotification));

                case NotificationType.TicketSubjectChangedByUser:
                    return (notification as TicketSubjectChangedByUserNotification).ToRest();

                // All eight comment-added variants (anonymous, email, watched, assigned, mentioned
                // and self) map to one comment notification presenter.
                case NotificationType.TicketCommentAdded:
                case NotificationType.TicketCommentAddedWebAppAnonymous:
                case NotificationType.TicketCommentAddedAsEmail:
                case NotificationType.TicketCommentAddedAsEmailAnonymous:
                case NotificationType.TicketCommentAddedWatchedTicketCommented:
                case NotificationType.TicketCommentAddedAssignedTicketCommented:
                case NotificationType.TicketCommentAddedMentioned:
                case NotificationType.TicketCommentAddedWebAppAnonymousSelf:
                    return (notification as TicketCommentAddedNotification).ToRest();

                case NotificationType.WatchedUserAssigned:
                case NotificationType.WatchedUserClosed:
                    return (notification as WatcherNotification).ToRest();

                // AbsenceStartedNotification and AbsenceStartedNotificationSelf use the details
                // presenter, which sets both start and end. AbsenceStarted and AbsenceStartedSelf
                // below use the started presenter, which sets only the end.
                case NotificationType.AbsenceStartedNotification:
                case NotificationType.AbsenceStartedNotificationSelf:
                case NotificationType.AbsenceExcluded:
                case NotificationType.AbsenceEdited:
                case NotificationType.AbsenceEditedSelf:
                case NotificationType.AbsenceExcludedSelf:
                case NotificationType.AbsenceDeleted:
                    return (notification as AbsenceNotificationWithAbsenceDetails).ToRest();

                case NotificationType.AbsenceStarted:
                case NotificationType.AbsenceStartedSelf:
                    return (notification as AbsenceStartedNotification).ToRest();

                // Ended absences carry no period here, so only the absent user is added.
                case NotificationType.AbsenceEnded:
                case NotificationType.AbsenceEndedSelf:
                    return (notification as AbsenceNotification).ToRest();

                // The enum member names differ from the class names. For example,
                // ErrorMessageFromUnknownUser maps to ErrorMessageFromUnknownEmailAddress, and
                // ErrorMessageFromUserMatchingMultiple maps to
                // ErrorMessageFromEmailAddressMatchingMultipleUsers.
                case NotificationType.ErrorMessageFromDisabledOrNotActivatedUser:
                    return (notification as ErrorMessageFromDisabledOrNotActivatedUser).ToRest();

                case NotificationType.ErrorMessageFromUserMatchingMultiple:
                    return (notification as ErrorMessageFromEmailAddressMatchingMultipleUsers).ToRest();

                case NotificationType.ErrorMessageFromUnknownUser:
                    return (notification as ErrorMessageFromUnknownEmailAddress).ToRest();

                case NotificationType.AutomationActionFailed:
                    return (notification as AutomationActionFailedNotification).ToRest();

                case NotificationType.MetricOverRun:
                    return (notification as MetricOverRunNotification).ToRest();

                // Password and self-registration request types are cast to the TicketNotification
                // base. ToTicketRest then converts them to the plain REST ticket notification,
                // with no type-specific fields.
                case NotificationType.UserCreatedForgotPasswordRequest:
                case NotificationType.UserVerifiedForgotPasswordRequest:
                case NotificationType.UserChangedPasswordForgotPasswordRequest:
                case NotificationType.UserCreatedSelfRegisterCofirmationRequest:
                case NotificationType.UserChangedPasswordSelfRegisterConfirmationRequest:
                case NotificationType.UserActivatedSelfRegisteredUser:
                case NotificationType.UserCreatedSelfRegisterRequestWithIgnoredEmailAddress:
                    return (notification as TicketNotification).ToTicketRest<RestModels.Resources.Notifications.Tickets.TicketNotification>();

                // No cast is needed here: the base Notification goes through the generic
                // conversion into a SimpleNotification.
                case NotificationType.ErrorMessageCreatedTicket:
                    return notification.ToRest<Notification, RestModels.Resources.Notifications.SimpleNotification>();


                // Any Type not listed above, including new enum members, ends here with
                // ArgumentOutOfRangeException, so each new notification type needs its own case.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
