/*
 * Builds a reaction-time report. For each period a derived builder supplies, it counts how many
 * tickets got their first public admin or agent reply within 0–1, 1–8, 8–24 or over 24 hours.
 * Process reads the request parameters and loads every qualifying reaction into memory once. It
 * then asks GetDataRange for the periods and FilterPredicate for each period's slice, and turns
 * each slice into an item. Total rows follow: an optional per-period average and a sum over all
 * reactions.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    /// <summary>
    /// For each range like day, week, month, etc. this provider will build report with number of tickets with reaction times from different ranges.
    /// </summary>
    internal abstract class BaseReactionTimeReportBuilder<T> : IReportBuilder
    {
        /// <summary>
        /// Used by derived builders to move period bounds between UTC and the request's time zone.
        /// </summary>
        protected readonly DateTimeZones DateTimeZones;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly ITicketContext _ticketContext;

        protected BaseReactionTimeReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones)
        {
            _ticketContext = ticketContext;
            _jsonObjectSerializer = jsonObjectSerializer;
            DateTimeZones = dateTimeZones;
        }

        /// <summary>
        /// Derived builders may override this to leave out the average total row; the sum row is
        /// added either way.
        /// </summary>
        protected virtual bool IncludeAverage => true;

        public abstract ReportType ReportType { get; }

        public IReportResult Process(Report report)
        {
            // Start and end arrive in the request's local time and are converted to UTC before
            // being compared with comment creation dates.
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);
            var startDateUtc = DateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            var endDateUtc = DateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

            // Tickets with any migration event are left out; AsNoTracking keeps the loaded
            // entities out of the context's change tracker, since they are only read.
            var tickets = _ticketContext.Tickets.Where(t => !t.Events.OfType<TicketMigratedEvent>().Any()).AsNoTracking();

            // For each ticket the reaction is its earliest comment that is public and written by
            // an admin or agent. The ticket is kept only if that comment's author is in UserIds
            // and the comment, not the ticket, falls in the requested window. ToArray runs the
            // query once, so every period below filters the same in-memory array.
            var reactions = tickets.Select(t => new { t, reactionComment = t.Events.OfType<TicketCommentAddedEvent>().OrderBy(comment => comment.CreationDate).FirstOrDefault(comment => comment.IsInternal == false && comment.ByAdminOrAgent == true) })
                .Where(h => h.reactionComment != null && h.reactionComment.User != null && parameters.UserIds.Contains(h.reactionComment.User.Id) && h.reactionComment.CreationDate >= startDateUtc && h.reactionComment.CreationDate < endDateUtc)
                .Select(h => new ReactionComment()
                {
                    TicketCreationTime = h.t.CreationDate,
                    CommentCreationTime = h.reactionComment.CreationDate,
                    CommentUser = h.reactionComment.User
                }).ToArray();

            var result = new ActivityReactionTimeResult();
            foreach (var element in GetDataRange(parameters).ToList())
            {
                var commentsReactionsTimes = GetCommentsReactionsTimes(reactions.Where(FilterPredicate(element, parameters)));
                // Derived builders can drop a period here based on its reaction times; the base
                // implementation never does.
                if (!SkipElementBasedOnIdentifierData(commentsReactionsTimes, element))
                {
                    result.Items.Add(PrepareItem(commentsReactionsTimes, PresentIdentifier(element, parameters)));
                }
            }

            // Totals are computed from every loaded reaction rather than by adding up the period
            // items.
            var flatTotalAwaitTimes = GetCommentsReactionsTimes(reactions);
            if (IncludeAverage)
            {
                // Divides by the number of kept periods, so skipped periods do not lower the
                // average.
                var averageTotalItem = PrepareAverageTotalItem(flatTotalAwaitTimes, result.Items.Count);
                result.Total.Add(averageTotalItem);
            }

            var sumTotalItem = PrepareSumTotalItem(flatTotalAwaitTimes);
            result.Total.Add(sumTotalItem);

            return result;
        }

        protected abstract Func<ReactionComment, bool> FilterPredicate(T element, Parameters parameters);

        protected abstract IEnumerable<T> GetDataRange(Parameters parameters);

        protected virtual object PresentIdentifier(T element, Parameters parameters)
        {
            return element;
        }

        protected virtual bool SkipElementBasedOnIdentifierData(List<TimeSpan> times, T element)
        {
            return false;
        }

        private static List<TimeSpan> GetCommentsReactionsTimes(IEnumerable<ReactionComment> comments)
        {
            // A reaction time is the comment's creation time minus the ticket's creation time.
            return comments.Select(e => e.CommentCreationTime - e.TicketCreationTime).ToList();
        }

        private ReactionTimeItem PrepareAverageTotalItem(IEnumerable<TimeSpan> times, int itemsCount)
        {
            // With no periods the divider falls back to 1 instead of zero. For example, 30
            // reactions over 3 periods give Total 10, and over 0 periods give Total 30.
            var divider = itemsCount > 0 ? itemsCount : 1;
            return new ReactionTimeItem
            {
                Identifier = "average",
                TotalTickets = new TotalTimeItem
                {
                    Total = 1.0 * times.Count() / divider
                },
                Items = PrepareReactionTimeItem(times, t => t / divider),
                ReactionTime = new AverageTimeItem
                {
                    Average = times.IfNotNull(list => list.Average(t => t.TotalMinutes))
                }
            };
        }

        private ReactionTimeItem PrepareItem(IEnumerable<TimeSpan> times, object identifier)
        {
            // A period with no reactions gets only its identifier; counts, buckets and times stay
            // unset.
            if (!times.Any())
            {
                return new ReactionTimeItem
                {
                    Identifier = identifier
                };
            }
            return new ReactionTimeItem
            {
                Identifier = identifier,
                TotalTickets = new TotalTimeItem
                {
                    Total = times.Count()
                },
                Items = PrepareReactionTimeItem(times),
                ReactionTime = new TimeItem
                {
                    Average = times.IfNotNull(list => list.Average(t => t.TotalMinutes)),
                    Max = times.IfNotNull(list => list.Max(t => t.TotalMinutes))
                }
            };
        }

        /// <summary>
        /// Returns four buckets by reaction time, each with an inclusive upper bound: exactly 1h
        /// counts in 0–1, while 1h plus one second counts in 1–8. transform lets the average row
        /// divide each count.
        /// </summary>
        private List<SingleReactionTimeItem> PrepareReactionTimeItem(IEnumerable<TimeSpan> times, Func<double, double> transform = null)
        {
            transform = transform ?? (t => t);
            return new List<SingleReactionTimeItem>
            {
                new SingleReactionTimeItem
                {
                    // Bounds are in hours; the last bucket has To = 0 to mark it as open-ended
                    // above 24 hours.
                    From = 0,
                    To = 1,
                    Value = transform(times.Count(t => t <= TimeSpan.FromHours(1)))
                },
                new SingleReactionTimeItem
                {
                    From = 1,
                    To = 8,
                    Value = transform(times.Count(t => t > TimeSpan.FromHours(1) &&  t <= TimeSpan.FromHours(8)))
                },
                new SingleReactionTimeItem
                {
                    From = 8,
                    To = 24,
                    Value = transform(times.Count(t => t > TimeSpan.FromHours(8) &&  t <= TimeSpan.FromHours(24)))
                },
                new SingleReactionTimeItem
                {
                    From = 24,
                    To = 0,
                    Value = transform(times.Count(t => t > TimeSpan.FromHours(24)))
                }
            };
        }

        /// <summary>
        /// The sum row carries the total count and the buckets but no reaction-time statistics.
        /// </summary>
        private ReactionTimeItem PrepareSumTotalItem(IEnumerable<TimeSpan> times)
        {
            return new ReactionTimeItem
            {
                Identifier = "sum",
                TotalTickets = new TotalTimeItem
                {
                    Total = times.Count()
                },
                Items = PrepareReactionTimeItem(times)
            };
        }
    }
}
