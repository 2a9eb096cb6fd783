using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	internal partial class MetricCourseParametersConverter
	{
		/// <summary>
		/// The metric-course report types that the report builders handle.
		/// </summary>
		protected override ReportType[] PossibleTypes => new[]
		{
			ReportType.SlaCourseSummary, ReportType.SlaCourseDays, ReportType.SlaCourseWeeks,
			ReportType.SlaCourseMonths, ReportType.SlaCourseAssignees, ReportType.SlaCourseDepartments
		};
	}
}
