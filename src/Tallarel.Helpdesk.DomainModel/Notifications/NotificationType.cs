/*
 * Names the notifications the helpdesk can send; most names give the triggering event and, after
 * the underscore, the recipient role. Explicit assignments interleave the numbers: in the end
 * every value from 0 to 68 is used exactly once, but declaration order does not follow numeric
 * order. A member without an assignment takes the previous member's value plus one, so moving or
 * inserting a line changes the numbers of the implicit members after it.
 */
namespace Tallarel.Helpdesk.DomainModel.Notifications
{
    public enum NotificationType
    {
        TicketCreated_Assignee,
        TicketCreated_Requester,
        TicketCreated_Watcher,
        TicketCreatedViaEmail_Creator,
        TicketAutoAssigned_Assignee,
        TicketAutoAssigned_Watcher,
        TicketAssigneeSet_NewAssignee,
        TicketAssigneeSet_Watcher,
        TicketAssigneeChanged_NewAssignee,
        TicketAssigneeChanged_OldAssignee,
        TicketAssigneeChanged_Watcher,
        TicketAssigneeRemoved_RootAdmin,
        TicketAssigneeRemoved_OldAssignee,
        TicketAssigneeRemoved_Watcher,
        TicketRequesterChanged_NewRequester,
        TicketRequesterChanged_OldRequester,
        TicketRequesterChanged_Watcher,
        StatusChangedOpenChangedByUser_Watcher,
        StatusChangedOpenChangedByAutomation_Watcher,
        TicketPublicCommentAddedByUser_Requester,
        /// <summary>
        /// Jumps to 60 so the public-comment watcher and automation members take 60–62, leaving
        /// 20–23 for the internal-comment members below.
        /// </summary>
        TicketPublicCommentAddedByUser_Watcher = 60,
        TicketPublicCommentAddedByAutomation_Requester = 61,
        TicketPublicCommentAddedByAutomation_Watcher = 62,
        /// <summary>
        /// Drops back to 20, so internal comments take 20–23 and the absence-added members continue
        /// at 24–25.
        /// </summary>
        TicketInternalCommentAddedByUser_Requester = 20,
        TicketInternalCommentAddedByUser_Watcher,
        TicketInternalCommentAddedByAutomation_Requester,
        TicketInternalCommentAddedByAutomation_Watcher,
        AbsenceAdded_AbsentUser,
        AbsenceAdded_ReplacingUser,
        /// <summary>
        /// The absent-user Ended and Started members are set to 41 and 40, while the replacing-user
        /// members are set to 26 and 29, which keeps the sequence from 24 to 32 unbroken.
        /// </summary>
        AbsenceEnded_AbsentUser = 41,
        AbsenceEnded_ReplacingUser = 26,
        AbsenceRemoved_AbsentUser,
        AbsenceRemoved_ReplacingUser,
        AbsenceStarted_AbsentUser = 40,
        AbsenceStarted_ReplacingUser = 29,
        AbsenceUpdated_AbsentUser,
        AbsenceUpdated_ReplacingUser,
        AbsenceUpdated_OldReplacingUser,
        ErrorMessageFromUnknownEmailAddress_RootAdmin,
        ErrorMessageFromEmailAddressMatchingMultipleUsers_RootAdmin,
        ErrorMessageFromDisabledOrNotActivatedUser_RootAdmin,
        /// <summary>
        /// Set to 42; the next line drops back to 36, so AutomationActionFailed through
        /// MetricOverRun take 36–39.
        /// </summary>
        ErrorCannotCreateTicketFromEmailMessage_Sender = 42,
        AutomationActionFailed_RootAdmin = 36,
        WatcherAdded_NewWatcher,
        WatcherRemoved_OldWatcher,
        MetricOverRun,
        /// <summary>
        /// From 43 the values run in declaration order up to 59 for
        /// StatusChangedSolvedChangedByAutomation_Watcher.
        /// </summary>
        StatusChangedInApprovalChangedByUser_Watcher = 43,
        StatusChangedInApprovalChangedByAutomation_Watcher,
        StatusChangedWaitingForResponseChangedByUser_Watcher,
        StatusChangedWaitingForResponseChangedByAutomation_Watcher,
        StatusChangedSuspendedChangedByUser_Watcher,
        StatusChangedSuspendedChangedByAutomation_Watcher,
        StatusChangedClosedChangedByUser_Watcher,
        StatusChangedClosedChangedByAutomation_Watcher,
        TicketAwaitsYourApproval,
        TicketWasAccepted,
        TicketWasRejected,
        YourDecisionWasWithdrawn,
        YouWereRemovedFromTheApprovalList,
        YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn,
        TicketApprovalDecisionWasWithdrawn,
        StatusChangedSolvedChangedByUser_Watcher,
        StatusChangedSolvedChangedByAutomation_Watcher,
        /// <summary>
        /// Starts again at 63, skipping 60–62, which the public-comment members already hold.
        /// </summary>
        CategoryChangedChangedByUser_Watcher = 63,
        CategoryChangedChangedByAutomation_Watcher,
        PriorityChangedChangedByUser_Watcher,
        PriorityChangedChangedByAutomation_Watcher,
        SubjectChangedChangedByUser_Watcher,
        SubjectChangedChangedByAutomation_Watcher
    }
}
