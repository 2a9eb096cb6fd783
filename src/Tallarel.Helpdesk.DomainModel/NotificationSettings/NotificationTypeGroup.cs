namespace Tallarel.Helpdesk.DomainModel.NotificationSettings
{
    public enum NotificationTypeGroup
    {
        TicketCreatedFromEmail,
        AssigneeChanged,
        RequesterChanged,
        PublicCommentAdded,
        InternalCommentAdded,
        /// <summary>
        /// Fixed at 6, so value 5 is skipped and the members after it follow from 7.
        /// </summary>
        WatcherListChanged = 6,
        AbsenceChanged,
        AbsencePeriodElapsed,
        ErrorOccurred,
        StatusChangedOpen,
        StatusChangedInApproval,
        StatusChangedWaitingForResponse,
        StatusChangedSuspended,
        StatusChangedClosed,
        ApprovalNeeded,
        /// <summary>
        /// Later members continue from 7, so inserting before them shifts stored values.
        /// </summary>
        DecisionChanged,
        StatusChangedSolved,
        CategoryChanged,
        PriorityChanged,
        SubjectChanged,
        /// <summary>
        /// The groups below are read by the Helpdesk data initializers: the combined approval group that
        /// ApprovalFlowDataInitialize splits into the five after it, and the user group that
        /// NotificationSettingsDataInitialize extends by its three finer groups.
        /// </summary>
        ApprovalOfTicketRequired,
        ApproveNotApproved,
        ApprovalApproved,
        ApprovalDenied,
        ApprovalCancel,
        DeniedApproval,
        User,
        User_CustomField,
        User_Department,
        User_Category
    }
}
