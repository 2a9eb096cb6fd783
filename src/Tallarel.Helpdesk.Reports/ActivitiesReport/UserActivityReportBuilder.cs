/*
 * Builds the per-user activity report for the users and date window stored in a report's request
 * JSON. The window is converted to UTC, and two deferred queries are set up: one for comments
 * added by admins or agents, and one for non-migrated tickets that the selected users acted on.
 * Each selected user then gets counts of public comments, all comments and tickets, plus a per-day
 * average. A summary "sum" row is added last. Each Count and Any below runs its own database query
 * against these deferred queries.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DateAndTime;
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    /// <summary>
    /// Registered for ReportType.UserActivities and driven through IReportBuilder.Process.
    /// </summary>
    internal class UserActivityReportBuilder: IReportBuilder
    {
        private readonly DateTimeZones _dateTimeZones;
        private readonly IJsonObjectSerializer _jsonObjectSerializer;
        private readonly ITicketContext _ticketContext;
        private readonly IUserService _userService;

        public UserActivityReportBuilder(ITicketContext ticketContext, IUserService userService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones)
        {
            _ticketContext = ticketContext;
            _userService = userService;
            _jsonObjectSerializer = jsonObjectSerializer;
            _dateTimeZones = dateTimeZones;
        }

        public ReportType ReportType => ReportType.UserActivities;

        private bool IncludeAverage => false;

        public IReportResult Process(Report report)
        {
            // StartDate and EndDate are in the requester's time zone, so they are converted to UTC
            // before being compared with the UTC CreationDate values below.
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);
            var startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            var endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

            // The window is half-open, from start inclusive to end exclusive. Comments whose
            // ByAdminOrAgent is null are excluded as well as those where it is false.
            var comments = _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>().AsNoTracking().Where(c =>
                c.CreationDate >= startDateUtc &&
                c.CreationDate < endDateUtc &&
                c.ByAdminOrAgent != null &&
                c.ByAdminOrAgent.Value &&
                parameters.UserIds.Contains(c.User.Id)
                ).Select(c => new
                {
                    id = c.Id,
                    userId = c.User.Id,
                    isInternal = c.IsInternal,
                    c.Ticket
                });

            // Keeps tickets with no TicketMigratedEvent and at least one in-window event by a
            // selected user. The users field holds the distinct ids of those users, so one ticket
            // counts once per user.
            var tickets = _ticketContext.Tickets.AsNoTracking().Where(t =>
                !t.Events.OfType<TicketMigratedEvent>().Any() &&
                t.Events.Any(e => 
                       e.CreationDate >= startDateUtc && 
                       e.CreationDate < endDateUtc && 
                       e.User != null && parameters.UserIds.Contains(e.User.Id))
                ).Select(t => new
            {
                ticketId = t.Id,
                users = t.Events.Where(e =>
                    e.CreationDate >= startDateUtc &&
                    e.CreationDate < endDateUtc && 
                    e.User != null && parameters.UserIds.Contains(e.User.Id))
                    .Select(e => e.User.Id).Distinct()
            });

            // Fractional days between the UTC bounds, used to turn totals into averages. For
            // example, a 7-day window with 14 comments gives an average of 2.0. If start equals
            // end, this is 0, so the double divisions give Infinity, or NaN when the count is also
            // 0.
            var daysCount = (endDateUtc.Subtract(startDateUtc)).TotalDays;

            var result = new UserActivityResult();

            // Deleted users are included. Ordering by Deleted puts active users (false) before
            // deleted ones, and users are then sorted by full name.
            foreach (var user in _userService.GetUsersWithDeleted().Where(u => parameters.UserIds.Contains(u.Id)).OrderBy(u => u.Deleted).ThenBy(u => u.FullName).ToList())
            {
                var userId = user.Id;
                // A deleted user gets a row only if they have a comment or a ticket in the window.
                // Active users always get a row, even when every count is zero.
                if (user.Deleted)
                {
                    var hasComments = comments.Any(c => c.userId == userId);
                    var hasTickets = tickets.Any(t => t.users.Contains(userId));
                    if (!hasComments && !hasTickets) continue;
                }

                result.Items.Add(new UserActivityItem
                {
                    Identifier = userId,
                    PublicComments = new UserItem
                    {
                        Total = comments.Count(c => c.userId == userId && c.isInternal != null && !c.isInternal.Value),
                        Average = comments.Count(c => c.userId == userId && c.isInternal != null && !c.isInternal.Value) / daysCount
                    },
                    TotalComments = new UserItem
                    {
                        Total = comments.Count(c => c.userId == userId),
                        Average = comments.Count(c => c.userId == userId) / daysCount
                    },
                    UserTickets = new UserItem
                    {
                        Total = tickets.Count(t => t.users.Contains(userId)),
                        Average = tickets.Count(t => t.users.Contains(userId)) / daysCount
                    }
                });
            }

            // Kept at least 1 so the per-user divisions in the average row never divide by zero
            // when no items were added.
            var totalCount = result.Items.Count > 0 ? result.Items.Count : 1;

            if (IncludeAverage)
                result.Total.Add(new UserActivityItem
                {
                    Identifier = "average",
                    PublicComments = new UserItem
                    {
                        Total = (double)comments.Count(c => c.isInternal != null && !c.isInternal.Value) / totalCount,
                        Average = comments.Count(c => c.isInternal != null && !c.isInternal.Value) / daysCount / totalCount
                    },
                    TotalComments = new UserItem
                    {
                        Total = (double)comments.Count() / totalCount,
                        Average = comments.Count() / daysCount / totalCount
                    },
                    UserTickets = new UserItem
                    {
                        Total = (double)tickets.Count() / totalCount,
                        Average = tickets.Count() / daysCount / totalCount
                    }
                });

            // The sum row uses TotalUserItem, which has an integer total and no average. Tickets
            // are counted once even when several selected users touched them, so this can be
            // smaller than the sum of the per-user ticket totals.
            result.Total.Add(new UserActivityItem
            {
                Identifier = "sum",
                PublicComments = new TotalUserItem
                {
                    Total = comments.Count(c => c.isInternal != null && !c.isInternal.Value)
                },
                TotalComments = new TotalUserItem
                {
                    Total = comments.Count()
                },
                UserTickets = new TotalUserItem
                {
                    Total = tickets.Count()
                }
            });

            return result;
        }
    }
}
