/*
 * Maps a metric-course report request onto report Parameters, using the shared validation and
 * mapping in ServiceLevelAgreementParametersConverter.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	internal partial class MetricCourseParametersConverter : ServiceLevelAgreementParametersConverter, IRestModelConverter<MetricCourseReportParameters, Parameters>
	{
		public MetricCourseParametersConverter(IMetricRepository metricRepository, IServiceLevelAgreementReportsConfig config, IUserService userService) : base (metricRepository, config, userService)
		{
		}

		public Parameters Convert(MetricCourseReportParameters restModel)
		{
			// The cast binds the call to the base class's protected Convert. Without it, C#
			// overload resolution would prefer this more derived method and call it again.
			return Convert((ServiceLevelAgreementReportParameters)restModel);
		}
	}
}
