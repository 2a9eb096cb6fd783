/*
 * Builds the activities summary report from a report request. Process deserializes the request's
 * JSON into parameters and converts the start and end dates to UTC in the request's time zone. It
 * then runs separate count queries against the ticket context for tickets created in the period
 * (split by source), closing events and comments. The counts form a "sum" item. TransformItem
 * derives an "average" item from it by dividing every figure by the period length in days, and
 * both items are returned in that order.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    internal class ActivitySummaryReportBuilder : IReportBuilder
    {
        private readonly DateTimeZones _dateTimeZones;

        private readonly IJsonObjectSerializer _jsonObjectSerializer;

        private readonly ITicketContext _ticketContext;

        public ActivitySummaryReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones)
        {
            _ticketContext = ticketContext;
            _jsonObjectSerializer = jsonObjectSerializer;
            _dateTimeZones = dateTimeZones;
        }

        /// <summary>
        /// The report type this builder answers for, which callers can use to match a Report to its
        /// builder.
        /// </summary>
        public ReportType ReportType => ReportType.ActivitiesSummary;

        public IReportResult Process(Report report)
        {
            // The dates in the parameters are taken as local to parameters.TimeZoneInfo, and both
            // are converted so they can be compared with the stored UTC creation dates.
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);
            var startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            // The period is half-open: a ticket or event stamped exactly at endDateUtc falls
            // outside it, so consecutive periods never count the same item twice.
            var endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

            // Tickets created in [start, end), skipping any ticket that has a TicketMigratedEvent.
            var createdTicketQuery = _ticketContext.Tickets.Include(t => t.Events).Where(t => t.Events.OfType<TicketMigratedEvent>().Any() == false && t.CreationDate >= startDateUtc && t.CreationDate < endDateUtc);

            // Count runs the query on the database here, and emailTickets below runs a second
            // query with the same filter.
            var allTickets = createdTicketQuery.Count();

            // Every created ticket not from e-mail is counted as web below, whatever its other
            // source.
            var emailTickets = createdTicketQuery.Count(t => t.Source == TicketSource.Mail);

            // Not limited by creation date: a ticket created before the period still counts if it
            // is closed or commented inside it.
            var ticketQuery = _ticketContext.Tickets.Include(t => t.Events).Where(t => (t.Events.OfType<TicketMigratedEvent>().Any()) == false);


            // Counts closing events, not tickets, so a ticket closed, reopened and closed again in
            // the period counts twice.
            var closedTickets =
            ticketQuery
                .SelectMany(
                    t => t.Events.OfType<TicketStatusChangedEvent>().Where(e => e.NewStatus == TicketStatus.Closed))
                .Count(e => e.CreationDate >= startDateUtc && e.CreationDate < endDateUtc);

            // Left as a query; each Count below runs its own database query.
            var comments =
                ticketQuery.SelectMany(
                    t =>
                        t.Events.OfType<TicketCommentAddedEvent>()
                            .Where(e => e.CreationDate >= startDateUtc && e.CreationDate < endDateUtc));


            // Public and Internal match only comments whose IsInternal has a value, so a comment
            // with a null flag is counted in Total alone. Public plus Internal can therefore be
            // less than Total.
            var total = new ActivitySummaryItem
            {
                Identifier = "sum",
                SourceTickets = new SourceTicketItem
                {
                    Email = emailTickets,
                    Web = allTickets - emailTickets
                },
                CreatedTickets = new TotalTicketItem()
                {
                    Created = allTickets,
                    Closed = closedTickets
                },
                TicketComments = new TicketCommentItem()
                {
                    Public = comments.Count(c => c.IsInternal.HasValue && !c.IsInternal.Value),
                    Internal = comments.Count(c => c.IsInternal.HasValue && c.IsInternal.Value),
                    Total = comments.Count()
                }
            };

            // The average divides each total by the UTC span in fractional days, computed in
            // double. For example, 14 created tickets over a seven-day span gives 2.0. If the end
            // equals the start, the span is zero days, and the division yields infinity, or NaN
            // for a zero count, rather than throwing.
            return new ActivitySummaryResult
            {
                Items = new System.Collections.Generic.List<ActivitySummaryItem>
                {
                    total,
                    TransformItem(total, value => value / endDateUtc.Subtract(startDateUtc).TotalDays, "average")
                }
            };
        }

        /// <summary>
        /// Builds a new item with transform applied to every figure; the source item is left
        /// unchanged.
        /// </summary>
        public ActivitySummaryItem TransformItem(ActivitySummaryItem item, Func<double, double> transform, object identifier)
        {
            // Every figure goes through the same transform, so the result keeps the sum item's
            // shape and only the identifier differs.
            return new ActivitySummaryItem
            {
                Identifier = identifier,
                SourceTickets = new SourceTicketItem
                {
                    Email = transform(item.SourceTickets.Email),
                    Web = transform(item.SourceTickets.Web),
                },
                CreatedTickets = new TotalTicketItem()
                {
                    Created = transform(item.CreatedTickets.Created),
                    Closed = transform(item.CreatedTickets.Closed),
                },
                TicketComments = new TicketCommentItem()
                {
                    Public = transform(item.TicketComments.Public),
                    Internal = transform(item.TicketComments.Internal),
                    Total = transform(item.TicketComments.Total)
                }
            };
        }
    }
}
