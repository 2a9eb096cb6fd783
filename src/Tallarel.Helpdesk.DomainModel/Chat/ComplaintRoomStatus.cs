/*
 * Three states: NoIssue = 0, IssueOpen = 1, IssueSolved = 2.
 */
namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public enum ComplaintRoomStatus
    {
        NoIssue,
        IssueOpen,
        IssueSolved     
    }
}
