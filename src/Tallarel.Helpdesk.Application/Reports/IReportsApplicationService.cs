/*
 * Defines how reports are requested: six methods each take a report-specific parameter object and
 * return a Report, and a seventh removes a report by a checksum string. The aliases keep apart
 * four Parameters types that share one simple name.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using ActivitiesParameters = Tallarel.Helpdesk.Reports.ActivitiesReport.Parameters;
using ClosedTicketsParameters = Tallarel.Helpdesk.Reports.ClosedTicketsReport.Parameters;
using CurrentTicketParameters = Tallarel.Helpdesk.Reports.CurrentTicketReport.Parameters;
using RestParameters = Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.Parameters;

namespace Tallarel.Helpdesk.Application.Reports
{
    public interface IReportsApplicationService
    {
        Report DemandReportForActivities(ActivitiesParameters parameters);
        Report DemandReportForClosedTickets(ClosedTicketsParameters parameters);
        Report DemandReportForCurrentTickets(CurrentTicketParameters parameters);
        /// <summary>
        /// These three metric methods share one parameter type, so the method called, not the
        /// argument, picks the report.
        /// </summary>
        Report DemandReportForMetricCourse(RestParameters parameters);
        Report DemandReportForMetricOverRun(RestParameters parameters);
        Report DemandReportForMetricsClosedInTickets(RestParameters parameters);
        void Remove(string reportCheckSum);
    }
}
