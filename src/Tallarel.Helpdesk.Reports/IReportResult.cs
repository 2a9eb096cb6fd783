namespace Tallarel.Helpdesk.Reports
{
    /// <summary>
    /// The result of one report run, kept on the report as JSON with its type name.
    /// </summary>
    public interface IReportResult
    {
    }
}
