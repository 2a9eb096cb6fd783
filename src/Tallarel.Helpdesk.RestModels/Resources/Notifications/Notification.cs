/*
 * Defines the common shape of every notification payload and links the whole set of subclasses for
 * polymorphic JSON. Each subclass inherits the six shared fields here and adds the data for its
 * own event. The converter attribute on this base class makes a single "type" value in the JSON
 * decide which class is built when a notification is read, so a list holding different kinds can
 * be read back into their own classes. A new notification class therefore needs both the subclass
 * and a matching JsonInheritance entry here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.Absences;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.Error;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Notifications.Watchers;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications {
    // NJsonSchema's JsonInheritanceConverter reads the "type" property and looks up its value in
    // the JsonInheritance list below to choose the class to create. The same attributes also feed
    // the discriminator mapping in schemas that NJsonSchema generates. Many values share one
    // class. For example, "TicketAssigneeChanged_NewAssignee", "TicketAssigneeChanged_OldAssignee"
    // and "TicketAssigneeChanged_Watcher" all produce TicketAssigneeChangedNotification, so the
    // class alone does not tell which value or suffix applied. The seven approval values map to
    // TicketNotification itself, which carries only the ticket display id, subject and deleted
    // flag.
    [JsonInheritanceConverter(typeof (Notification), "type")]
    [JsonInheritance("TicketCreated_Assignee", typeof (TicketCreatedNotification))]
    [JsonInheritance("TicketCreated_Requester", typeof (TicketCreatedNotification))]
    [JsonInheritance("TicketCreated_Watcher", typeof (TicketCreatedNotification))]
    [JsonInheritance("TicketAutoAssigned_Assignee", typeof (TicketAssignmentSuccessfulNotification))]
    [JsonInheritance("TicketAutoAssigned_Watcher", typeof (TicketAssignmentSuccessfulNotification))]
    [JsonInheritance("TicketAssigneeSet_NewAssignee", typeof (TicketAssigneeSetNotification))]
    [JsonInheritance("TicketAssigneeSet_Watcher", typeof (TicketAssigneeSetNotification))]
    [JsonInheritance("TicketAssigneeChanged_NewAssignee", typeof (TicketAssigneeChangedNotification))]
    [JsonInheritance("TicketAssigneeChanged_OldAssignee", typeof (TicketAssigneeChangedNotification))]
    [JsonInheritance("TicketAssigneeChanged_Watcher", typeof (TicketAssigneeChangedNotification))]
    [JsonInheritance("TicketAssigneeRemoved_RootAdmin", typeof (TicketAssigneeRemovedNotification))]
    [JsonInheritance("TicketAssigneeRemoved_OldAssignee", typeof (TicketAssigneeRemovedNotification))]
    [JsonInheritance("TicketAssigneeRemoved_Watcher", typeof (TicketAssigneeRemovedNotification))]
    [JsonInheritance("TicketRequesterChanged_NewRequester", typeof (TicketRequesterChangedNotification))]
    [JsonInheritance("TicketRequesterChanged_OldRequester", typeof (TicketRequesterChangedNotification))]
    [JsonInheritance("TicketRequesterChanged_Watcher", typeof (TicketRequesterChangedNotification))]
    [JsonInheritance("StatusChangedOpenChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedInApprovalChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedWaitingForResponseChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedSuspendedChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedSolvedChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedClosedChangedByAutomation_Watcher", typeof (TicketStatusChangedByAutomationNotification))]
    [JsonInheritance("StatusChangedOpenChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("StatusChangedInApprovalChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("StatusChangedWaitingForResponseChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("StatusChangedSuspendedChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("StatusChangedSolvedChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("StatusChangedClosedChangedByUser_Watcher", typeof (TicketStatusChangedByUserNotification))]
    [JsonInheritance("CategoryChangedChangedByUser_Watcher", typeof(TicketCategoryChangedByUserNotification))]
    [JsonInheritance("CategoryChangedChangedByAutomation_Watcher", typeof(TicketCategoryChangedByAutomationNotification))]
    [JsonInheritance("PriorityChangedChangedByUser_Watcher", typeof(TicketPriorityChangedByUserNotification))]
    [JsonInheritance("PriorityChangedChangedByAutomation_Watcher", typeof(TicketPriorityChangedByAutomationNotification))]
    [JsonInheritance("SubjectChangedChangedByUser_Watcher", typeof(TicketSubjectChangedByUserNotification))]
    [JsonInheritance("SubjectChangedChangedByAutomation_Watcher", typeof(TicketSubjectChangedByAutomationNotification))]
    [JsonInheritance("TicketPublicCommentAddedByUser_Requester", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketPublicCommentAddedByUser_Watcher", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketPublicCommentAddedByAutomation_Requester", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketPublicCommentAddedByAutomation_Watcher", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketInternalCommentAddedByUser_Requester", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketInternalCommentAddedByUser_Watcher", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketInternalCommentAddedByAutomation_Requester", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("TicketInternalCommentAddedByAutomation_Watcher", typeof (TicketCommentAddedNotification))]
    [JsonInheritance("WatcherAdded_NewWatcher", typeof (WatcherNotification))]
    [JsonInheritance("WatcherRemoved_OldWatcher", typeof (WatcherNotification))]
    [JsonInheritance("AbsenceAdded_AbsentUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceAdded_ReplacingUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceRemoved_AbsentUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceRemoved_ReplacingUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceUpdated_AbsentUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceUpdated_OldReplacingUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceUpdated_ReplacingUser", typeof (AbsenceNotificationWithAbsenceDetails))]
    [JsonInheritance("AbsenceStarted_ReplacingUser", typeof (AbsenceStartedNotification))]
    [JsonInheritance("AbsenceEnded_ReplacingUser", typeof (AbsenceNotification))]
    [JsonInheritance("ErrorMessageFromDisabledOrNotActivatedUser_RootAdmin", typeof (ErrorMessageFromDisabledOrNotActivatedUserNotification))]
    [JsonInheritance("ErrorMessageFromEmailAddressMatchingMultipleUsers_RootAdmin", typeof (ErrorMessageFromEmailAddressMatchingMultipleUsersNotification))]
    [JsonInheritance("ErrorMessageFromUnknownEmailAddress_RootAdmin", typeof (ErrorMessageFromUnknownEmailAddressNotification))]
    [JsonInheritance("MetricOverRun", typeof (MetricOverRunNotification))]
    [JsonInheritance("AutomationActionFailed_RootAdmin", typeof(AutomationActionFailedNotification))]
    [JsonInheritance("TicketAwaitsYourApproval", typeof(TicketNotification))]
    [JsonInheritance("TicketWasAccepted", typeof(TicketNotification))]
    [JsonInheritance("TicketWasRejected", typeof(TicketNotification))]
    [JsonInheritance("YourDecisionWasWithdrawn", typeof(TicketNotification))]
    [JsonInheritance("YouWereRemovedFromTheApprovalList", typeof(TicketNotification))]
    [JsonInheritance("YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn", typeof(TicketNotification))]
    [JsonInheritance("TicketApprovalDecisionWasWithdrawn", typeof(TicketNotification))]
    public class Notification
    {
        /// <summary>
        /// DataAnnotations' [Required] only rejects null. A DateTime can never be null, so the
        /// check passes even when the value is left at its default; the same holds for every int
        /// and bool marked [Required] in these classes.
        /// </summary>
        [Required]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The id is a string, not a number. With the attribute's default settings, [Required]
        /// rejects null as well as empty or whitespace-only strings.
        /// </summary>
        [Required]
        public string Id { get; set; }

        /// <summary>
        /// Typed by ImportanceType from Tallarel.Helpdesk.DomainModel.Notifications, so this REST
        /// model uses the domain type's values and keeps no copy of its own.
        /// </summary>
        [Required]
        public ImportanceType ImportanceType { get; set; }

        /// <summary>
        /// A plain bool, so a payload built without setting it defaults to false.
        /// </summary>
        [Required]
        public bool IsRead { get; set; }

        /// <summary>
        /// The user the notification is addressed to. It uses the same domain REST user type as
        /// every user-valued property in the subclasses.
        /// </summary>
        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User Recipient { get; set; }

        /// <summary>
        /// An ordinary property typed by the domain NotificationType. The class-level "type"
        /// discriminator attributes do not refer to it.
        /// </summary>
        [Required]
        public NotificationType Type { get; set; }
    }
}
