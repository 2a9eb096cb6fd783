/*
 * Builds the closed-tickets report with one row per week of the requested range in the report's
 * time zone. The week starts come from IDateRangeProvider. It sets IncludeAverage.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketWeeklyReportBuilder : BaseClosedTicketReportBuilder<DateTime, ClosedTicketResult>
	{
		#region Fields

		private readonly IDateRangeProvider _dateRangeProvider;

		#endregion

		#region Constructors

		public ClosedTicketWeeklyReportBuilder(ITicketContext ticketContext,
											  IJsonObjectSerializer jsonObjectSerializer,
											  DateTimeZones dateTimeZones,
											  IDateRangeProvider dateRangeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_dateRangeProvider = dateRangeProvider;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsWeeks;
		protected override bool IncludeAverage => true;

		#endregion

		#region Methods

		protected override Func<ClosedTicket, bool> FilterPredicate(DateTime element, Parameters parameters)
		{
			// Seven days are added in local time and converted back, so a week containing a
			// daylight-saving change spans 167 or 169 UTC hours. Example: at UTC+1, a row starting
			// 23:00 UTC ends at 23:00 UTC seven days later. The end is exclusive.
			DateTime endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddDays(7), parameters.TimeZoneInfo);
			return t => t.ClosedDate >= element && t.ClosedDate < endDate;
		}

		protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
		{
			return _dateRangeProvider.GetWeeksDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo);
		}

		protected override object PresentIdentifier(DateTime date, Parameters parameters)
		{
			// Rows are labelled with their start in the report's local time.
			return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
		}

		#endregion
	}
}
