/*
 * Empty subclass that carries only the inherited SLA report parameters.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement
{
    public class MetricInClosedTicketsReportParameters : ServiceLevelAgreementReportParameters
    {
    }
}
