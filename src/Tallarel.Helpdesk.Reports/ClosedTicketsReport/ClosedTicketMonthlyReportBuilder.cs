/*
 * Builds the closed-tickets report with one row per month of the requested range in the report's
 * time zone. The month starts come from IDateRangeProvider. It sets IncludeAverage, and each row
 * is labelled with its local start time.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketMonthlyReportBuilder : BaseClosedTicketReportBuilder<DateTime, ClosedTicketResult>
	{
		#region Fields

		private readonly IDateRangeProvider _dateRangeProvider;

		#endregion

		#region Constructors

		public ClosedTicketMonthlyReportBuilder(ITicketContext ticketContext,
												IJsonObjectSerializer jsonObjectSerializer,
												DateTimeZones dateTimeZones,
												IDateRangeProvider dateRangeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_dateRangeProvider = dateRangeProvider;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsMonths;
		protected override bool IncludeAverage => true;

		#endregion

		#region Methods

		protected override Func<ClosedTicket, bool> FilterPredicate(DateTime element, Parameters parameters)
		{
			// Adding the month in local time and converting back gives each row its true calendar
			// length. A row starting at local midnight on the 1st ends at local midnight on the
			// next 1st, 28 to 31 days later, even across a daylight-saving change. The end is
			// exclusive.
			DateTime endDate = DateTimeZones.ConvertToUTC(DateTimeZones.ConvertFromUTC(element, parameters.TimeZoneInfo).AddMonths(1), parameters.TimeZoneInfo);
			return t => t.ClosedDate >= element && t.ClosedDate < endDate;
		}

		protected override IEnumerable<DateTime> GetDataRange(Parameters parameters)
		{
			// Month starts arrive in UTC and are compared directly against ClosedDate.
			return _dateRangeProvider.GetMonthsDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo);
		}

		protected override object PresentIdentifier(DateTime date, Parameters parameters)
		{
			return DateTimeZones.ConvertFromUTC(date, parameters.TimeZoneInfo);
		}

		#endregion
	}
}
