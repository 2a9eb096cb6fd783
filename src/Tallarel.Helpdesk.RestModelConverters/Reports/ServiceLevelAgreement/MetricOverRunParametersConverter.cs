/*
 * Converts an SLA metric-overrun report request into report Parameters. Only the report types
 * listed in PossibleTypes pass; all other checks and the field mapping come from the base
 * converter.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	/// <summary>
	/// Accepts only the overrun report types, by overrun date and by metric closing date.
	/// </summary>
	internal class MetricOverRunParametersConverter : ServiceLevelAgreementParametersConverter, IRestModelConverter<MetricsOverRunReportParameters, Parameters>
	{
		
		public MetricOverRunParametersConverter(IMetricRepository metricRepository, IServiceLevelAgreementReportsConfig config, IUserService userService) : base (metricRepository, config, userService)
		{
		}

		/// <summary>
		/// The base ValidateModel rejects any parsed report type that is not in this array.
		/// </summary>
		protected override ReportType[] PossibleTypes => new[] {ReportType.SlaMetricOverRunByOverRunDate, ReportType.SlaMetricOverRunByMetricClosedDate};

		public Parameters Convert(MetricsOverRunReportParameters restModel)
		{
			// The cast binds the call to the base Convert rather than back to this method.
			return Convert((ServiceLevelAgreementReportParameters)restModel);
		}
	}
}
