namespace Tallarel.Helpdesk.DomainModel.Reports
{
    public enum ReportStatus
    {
        ToDo,
        InProgress,
        Finished,
        Failed
    }
}
