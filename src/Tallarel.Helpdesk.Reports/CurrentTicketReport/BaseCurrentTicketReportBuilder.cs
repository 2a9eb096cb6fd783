/*
 * Builds a snapshot report of open helpdesk tickets grouped by a dimension that a subclass
 * chooses. Process deserializes the request parameters and loads the matching non-closed tickets
 * into a flat in-memory list. It then walks the subclass's elements from GetDataRange and turns
 * each element's tickets, picked by FilterPredicate, into one row via PrepareItem. Rows that
 * SkipElementBasedOnIdentifierData rejects are dropped, and the tickets of kept rows are pooled to
 * build an "average" and a "sum" total row before ExtendResult may add more rows. Ages are
 * measured in minutes against one clock reading taken per Process call.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
    /// <summary>
    /// TParam is the grouping element type and TResult the result shape, which needs a
    /// parameterless constructor so Process can create it.
    /// </summary>
    internal abstract class BaseCurrentTicketReportBuilder<TParam, TResult> : IReportBuilder where TResult : CurrentTicketResult, new()
    {
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly ITicketContext _ticketContext;

        /// <summary>
        /// Reference instant for every age average, set at the start of each Process call;
        /// PrepareItem reads it, so it only holds a meaningful value once Process has set it, which
        /// also covers subclasses calling PrepareItem from ExtendResult.
        /// </summary>
        private DateTime _currentDate;

        public abstract ReportType ReportType { get; }

        protected BaseCurrentTicketReportBuilder(ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer,
            IDateTimeProvider dateTimeProvider)
        {
            _ticketContext = ticketContext;
            _jsonObjectSerializer = jsonObjectSerializer;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Runs the whole report for one request and calls the subclass hooks in a fixed order:
        /// GetDataRange once, then FilterPredicate, SkipElementBasedOnIdentifierData and
        /// PresentIdentifier for each element, and ExtendResult last. When the ticket context
        /// supports raw SQL, its command timeout is set before any query runs.
        /// </summary>
        public IReportResult Process(Report report)
        {
            (_ticketContext as IRawSqlContext)?.SetRawCommandTimeout();

            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            // Read once so every row uses the same "now"; a ticket created 90 minutes before this
            // instant contributes 90 to each age average.
            _currentDate = _dateTimeProvider.UtcNow();

            // Base filter: not soft-deleted, not Closed, priority and category both in the
            // requested lists, and never migrated. An empty priority or category id list therefore
            // matches no tickets.
            var queryableTickets = _ticketContext.Tickets.AsNoTracking().Where(t => t.Deleted == false)
                .Where(t =>
                    t.Status != DomainModel.Tickets.TicketStatus.Closed
                    && parameters.PriorityIds.Contains(t.Priority.Id)
                    && parameters.CategoryIds.Contains(t.Category.Id)
                    && t.Events.OfType<DomainModel.TicketEvents.TicketMigratedEvent>().Any() == false
                );

            // Unassigned widens the assignee filter to also keep tickets with no assignee; without
            // it, only tickets assigned to one of AssigneeIds remain.
            if (parameters.Unassigned)
            {
                queryableTickets = queryableTickets.Where(t =>
                    t.Assignee == null || parameters.AssigneeIds.Contains(t.Assignee.Id));
            }
            else
            {
                queryableTickets = queryableTickets.Where(t =>
                    t.Assignee != null && parameters.AssigneeIds.Contains(t.Assignee.Id));
            }

            // The department filter follows the same pattern through the related device: with
            // NoDepartments set, tickets with no device, or with a device that has no department,
            // are kept as well.
            if (parameters.NoDepartments)
            {
                queryableTickets = queryableTickets.Where(t =>
                    t.RelatedDevice == null ||
                    t.RelatedDevice.Department == null ||
                    parameters.DepartmentIds.Contains(t.RelatedDevice.Department.Id));
            }
            else
            {
                queryableTickets = queryableTickets.Where(t =>
                    t.RelatedDevice != null &&
                    t.RelatedDevice.Department != null &&
                    parameters.DepartmentIds.Contains(t.RelatedDevice.Department.Id));
            }
            // Projected to a small shape and materialized with ToList, so all grouping below runs
            // in memory over this one list. HasFirstReaction is true when some comment is
            // explicitly public (IsInternal set and false) and was written by a user whose role is
            // not EndUser; comments whose IsInternal is null do not count.
            var tickets = queryableTickets.Select(t => new CurrentTicket
            {
                Status = t.Status,
                CreationDate = t.CreationDate,
                HasFirstReaction = t.Events
                    .Where(c => c.Type ==
                                DomainModel.TicketEvents.TicketEventType.CommentAdded)
                    .Any(c => c.IsInternal.HasValue && c.IsInternal == false && c.User != null &&
                              c.User.UserRoleHd != Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser),
                AssigneeId = t.Assignee != null ? t.Assignee.Id : (int?)null,
                PriorityId = t.Priority.Id,
                CategoryId = t.Category.Id,
                DepartmentId = t.RelatedDevice != null && t.RelatedDevice.Department != null
                    ? t.RelatedDevice.Department.Id
                    : (int?)null
            }).ToList();

            var result = new TResult();

            // Pools tickets from kept rows only; tickets that match no element, such as unassigned
            // ones in the assignee report, never enter it and are absent from both totals.
            var summarized = new List<CurrentTicket>();

            foreach (var element in GetDataRange(parameters))
            {
                // Deferred query over the in-memory list; the skip check, PrepareItem and AddRange
                // each enumerate it again.
                var filteredTickets = tickets.Where(FilterPredicate(element));

                if (SkipElementBasedOnIdentifierData(filteredTickets, element)) continue;

                result.Items.Add(PrepareItem(filteredTickets, PresentIdentifier(element)));
                summarized.AddRange(filteredTickets);
            }

            // The average row has to be built after the loop because it divides by
            // result.Items.Count, the number of rows actually added.
            result.Total.Add(PrepareAverageTotalItem(summarized, result));
            result.Total.Add(PrepareSumTotalItem(summarized));

            ExtendResult(result, tickets, parameters);

            return result;
        }

        /// <summary>
        /// Hook run last, after the totals exist; it receives the full filtered ticket list, not
        /// only the pooled tickets.
        /// </summary>
        protected virtual void ExtendResult(TResult result, List<CurrentTicket> tickets, Parameters parameters) { }

        /// <summary>
        /// Builds one row: the count of all tickets, one count per non-closed status, the count
        /// without a first reaction, and two average ages in minutes. With no tickets it returns a
        /// row holding only the identifier and leaves every count unset.
        /// </summary>
        protected CurrentTicketItem PrepareItem(IEnumerable<CurrentTicket> tickets, object identifier)
        {
            if (!tickets.Any()) return new CurrentTicketItem { Identifier = identifier };

            return new CurrentTicketItem
            {
                Identifier = identifier,
                NotClosedTickets = new TicketItem { Total = tickets.Count() },
                StatusTickets = new TicketDetailItem
                {
                    New = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.New) },
                    Open = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Open) },
                    InApproval = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.InApproval) },
                    Solved = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Solved) },
                    WaitingForResponse = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.WaitingForResponse) },
                    Suspended = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Suspended) }
                },
                WithoutReaction = new TicketItem { Total = tickets.Count(t => t.HasFirstReaction == false) },
                WithoutReactionAverage = new AverageTicketItem
                {
                    Average = tickets.Where(t => t.HasFirstReaction == false).IfNotNull(list =>
                    {
                        return list.Average(t => (_currentDate - t.CreationDate).TotalMinutes);
                    }, 0)
                },
                CreationTimeAverage = new AverageTicketItem
                {
                    Average = tickets.IfNotNull(list =>
                    {
                        return list.Average(t => (_currentDate - t.CreationDate).TotalMinutes);
                    }, 0)
                }
            };
        }

        /// <summary>
        /// By default every element is kept, including elements without tickets, which then produce
        /// identifier-only rows.
        /// </summary>
        protected virtual bool SkipElementBasedOnIdentifierData(IEnumerable<CurrentTicket> filteredTickets, TParam element) => false;

        protected abstract System.Func<CurrentTicket, bool> FilterPredicate(TParam element);

        protected abstract IEnumerable<TParam> GetDataRange(Parameters parameters);

        protected abstract object PresentIdentifier(TParam element);

        /// <summary>
        /// Per-row mean of the pooled tickets: with 3 rows and 12 pooled tickets, 4 of them New,
        /// NotClosedTickets is 12 / 3 = 4 and New is 4 / 3 ≈ 1.33. With no rows the divisor falls
        /// back to 1 to avoid dividing by zero. The two age averages are taken over tickets, not
        /// over rows.
        /// </summary>
        private CurrentTicketItem PrepareAverageTotalItem(IEnumerable<CurrentTicket> tickets, CurrentTicketResult result)
        {
            var items = result.Items.Any() ? result.Items.Count : 1;
            return new CurrentTicketItem
            {
                Identifier = "average",
                NotClosedTickets = new TicketItem { Total = (double)tickets.Count() / items },
                StatusTickets = new TicketDetailItem
                {
                    New = new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.New) / items },
                    Open = new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Open) / items },
                    InApproval =
                        new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.InApproval) / items },
                    Solved = new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Solved) / items },
                    WaitingForResponse =
                        new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.WaitingForResponse) / items },
                    Suspended = new TicketItem { Total = (double)tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Suspended) / items }
                },
                WithoutReaction = new TicketItem { Total = (double)tickets.Count(t => t.HasFirstReaction == false) / items },
                WithoutReactionAverage = new AverageTicketItem
                {
                    Average = tickets.Where(t => t.HasFirstReaction == false).IfNotNull(list =>
                    {
                        return list.Average(t => (_currentDate - t.CreationDate).TotalMinutes);
                    }, 0)
                },
                CreationTimeAverage = new AverageTicketItem
                {
                    Average = tickets.IfNotNull(list =>
                    {
                        return list.Average(t => (_currentDate - t.CreationDate).TotalMinutes);
                    }, 0)
                }
            };
        }

        /// <summary>
        /// Plain totals over the pooled tickets; unlike the other rows, this row carries no age
        /// averages.
        /// </summary>
        private CurrentTicketItem PrepareSumTotalItem(IEnumerable<CurrentTicket> tickets)
        {
            return new CurrentTicketItem
            {
                Identifier = "sum",
                NotClosedTickets = new TicketItem { Total = tickets.Count() },
                StatusTickets = new TicketDetailItem
                {
                    New = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.New) },
                    Open = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Open) },
                    InApproval = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.InApproval) },
                    Solved = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Solved) },
                    WaitingForResponse = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.WaitingForResponse) },
                    Suspended = new TicketItem { Total = tickets.Count(t => t.Status == DomainModel.Tickets.TicketStatus.Suspended) }
                },
                WithoutReaction = new TicketItem { Total = tickets.Count(t => t.HasFirstReaction == false) }
            };
        }
    }
}
