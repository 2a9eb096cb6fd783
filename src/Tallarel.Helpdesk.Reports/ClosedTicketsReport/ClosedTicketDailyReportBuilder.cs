/*
 * Builds the closed-tickets report with one row per day of the requested range in the report's
 * time zone. The day starts come from IDateRangeProvider. Unlike the assignee, category and
 * department builders, it sets IncludeAverage.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketDailyReportBuilder : BaseClosedTicketReportBuilder<DateTime, ClosedTicketResult>
	{
		#region Fields

		private readonly IDateRangeProvider _dateRangeProvider;

		#endregion

		#region Constructors

		public ClosedTicketDailyReportBuilder(ITicketContext ticketContext,
											  IJsonObjectSerializer jsonObjectSerializer,
											  DateTimeZones dateTimeZones,
											  IDateRangeProvider dateRangeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_dateRangeProvider = dateRangeProvider;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsDays;
		protected override bool IncludeAverage => true;

		#endregion

		#region Methods

		protected override Func<ClosedTicket, bool> FilterPredicate(DateTime element, Parameters parameters)
		{
			// The row start is a UTC instant. The end adds one day in local time and converts
			// back, so a day that spans a daylight-saving change lasts 23 or 25 UTC hours.
			// Example: at UTC+1, a row starting 23:00 UTC ends at 23:00 UTC the following day.
			DateTime endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddDays(1), parameters.TimeZoneInfo);
			// The end is exclusive, so a ticket closed exactly on the next boundary counts only in
			// the next row.
			return t => t.ClosedDate >= element && t.ClosedDate < endDate;
		}

		protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
		{
			return _dateRangeProvider.GetDaysDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo);
		}

		protected override object PresentIdentifier(DateTime date, Parameters parameters)
		{
			// Rows are labelled with their start in the report's local time, not in UTC.
			return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
		}

		#endregion
	}
}
