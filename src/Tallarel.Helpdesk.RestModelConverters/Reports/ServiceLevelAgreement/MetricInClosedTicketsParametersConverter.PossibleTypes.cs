using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	internal partial class MetricInClosedTicketsParametersConverter
	{
		/// <summary>
		/// The metric-in-closed-tickets report types that the report builders handle; each has a
		/// case in ValidateModel.
		/// </summary>
		protected override ReportType[] PossibleTypes => new[]
		{
			ReportType.SlaInClosedTicketsSummary, ReportType.SlaInClosedTicketsDays, ReportType.SlaInClosedTicketsWeeks,
			ReportType.SlaInClosedTicketsMonths, ReportType.SlaInClosedTicketsAssignees, ReportType.SlaInClosedTicketsDepartments
		};
	}
}
