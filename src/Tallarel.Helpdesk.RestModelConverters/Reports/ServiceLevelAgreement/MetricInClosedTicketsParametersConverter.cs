/*
 * Converts an SLA-in-closed-tickets report request into report Parameters. It adds one rule on top
 * of the base checks: the report may not cover a period that is still running. Daily-style reports
 * may not end today, weekly reports may not end in the current week, and monthly reports may not
 * end in the current month. All of these use UTC.
 */
using System;
using System.Globalization;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;

namespace Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement
{
	internal partial class MetricInClosedTicketsParametersConverter : ServiceLevelAgreementParametersConverter, IRestModelConverter<MetricInClosedTicketsReportParameters, Parameters>
	{
		public MetricInClosedTicketsParametersConverter(IMetricRepository metricRepository, IServiceLevelAgreementReportsConfig config, IUserService userService) : base(metricRepository, config, userService)
		{
		}
		public Parameters Convert(MetricInClosedTicketsReportParameters restModel)
		{
			// The cast picks the base class's protected Convert, which runs ValidateModel below
			// before building Parameters.
			return Convert((ServiceLevelAgreementReportParameters)restModel);
		}

		protected override void ValidateModel(ServiceLevelAgreementReportParameters restModel)
		{
			// Must run first: the base call parses the report type into convertedReportType, which
			// the switch reads, and rejects types outside PossibleTypes.
			base.ValidateModel(restModel);
			switch (convertedReportType)
			{
				case ReportType.SlaInClosedTicketsSummary:
				case ReportType.SlaInClosedTicketsDays:
				case ReportType.SlaInClosedTicketsAssignees:
				case ReportType.SlaInClosedTicketsDepartments:
					// Only the calendar dates are compared, so any EndDate time on today's UTC
					// date is rejected, while every other date passes this check.
					Require.IsFalse<ArgumentException<DateTime>>(SystemTime.UtcNow.Date == restModel.EndDate.Date, () => new ArgumentException<DateTime>($"Date for report {convertedReportType} can not by set to today"));
					break;
				case ReportType.SlaInClosedTicketsWeeks:
					// Weeks start on Monday, and week 1 is the week that contains 1 January.
					var currentWeek = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(SystemTime.UtcNow, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
					var reportWeek = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(restModel.EndDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
					// The year test covers the year change. Take EndDate 31 December of last year
					// (week 53) and today 5 January (week 2): 2 > 53 fails, but the earlier year
					// lets it pass.
					Require.IsTrue<ArgumentException<DateTime>>(currentWeek > reportWeek || restModel.EndDate.Year < SystemTime.UtcNow.Year, () => new ArgumentException<DateTime>($"Date for report {convertedReportType} can not by set to current week"));
					break;
				case ReportType.SlaInClosedTicketsMonths:
					Require.IsFalse<ArgumentException<DateTime>>(SystemTime.UtcNow.Month == restModel.EndDate.Month && SystemTime.UtcNow.Year == restModel.EndDate.Year, () => new ArgumentException<DateTime>($"Date for report {convertedReportType} can not by set to current month"));
					break;
				default:
					// Reached by any type that passes the base PossibleTypes check but has no date
					// rule listed here.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
