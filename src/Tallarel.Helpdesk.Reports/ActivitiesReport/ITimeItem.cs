namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    /// <summary>
    /// A time of the activities report (average, or with its total).
    /// </summary>
    public interface ITimeItem
    {
    }
}
