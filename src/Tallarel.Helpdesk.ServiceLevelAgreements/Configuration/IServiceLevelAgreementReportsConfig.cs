/*
 * Setting for the largest day span a report may cover.
 */
namespace Tallarel.Helpdesk.ServiceLevelAgreements.Configuration
{
    public interface IServiceLevelAgreementReportsConfig
    {
        int MaxReportsDaysInterval { get; }
    }
}
