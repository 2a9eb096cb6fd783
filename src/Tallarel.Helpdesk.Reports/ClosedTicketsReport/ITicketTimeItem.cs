namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
    /// <summary>
    /// A time of the closed tickets report (total, average, or both), in minutes.
    /// </summary>
    public interface ITicketTimeItem
    {
    }
}
