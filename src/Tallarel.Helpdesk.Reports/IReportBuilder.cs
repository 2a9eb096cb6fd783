/*
 * Contracts for report builders, each tied to one ReportType, and a factory that returns the
 * builder for a type.
 */
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports
{
    public interface IReportBuilder
    {
        ReportType ReportType { get; }
        IReportResult Process(Report report);
    }

    public interface IReportBuilderFactory
    {
        IReportBuilder GetReportBuilder(ReportType reportType);
    }
}
