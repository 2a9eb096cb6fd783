/*
 * Read-side ticket lifecycle, coded from 0 for New to 5 for Closed.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public enum HdTicketStatusEnum
    {
        New = 0,
        Open = 1,
        Pending = 2,
        Solved = 3,
        Rejected = 4,
        Closed = 5
    }
}
