/*
 * Reports how quickly staff first answered tickets created in a date range, for admin and agent
 * users only. Get loads matching tickets, deleted ones included, measures each one's time from
 * creation to the earliest public staff comment, and returns the mean in minutes followed by four
 * hour-range buckets giving the share of tickets in each.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Require = Tallarel.Core.Domain.Require;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.AverageReactionTime
{
    public class AverageReactionTimeTicketStatsService : AWithDateRangeStatsService<IList<BaseReactionTimeTicketStatsModel>>, IAverageReactionTimeTicketStatsService
    {
        private readonly IOriginContext _originContext;

        public AverageReactionTimeTicketStatsService(ITicketRepositoryWithDeleted ticketRepository, IOriginContext originContext) : base(ticketRepository)
        {
            _originContext = originContext;
        }

        public override IList<BaseReactionTimeTicketStatsModel> Get(DateTime from, DateTime to)
        {
            var role = _originContext.CurrentUser().UserRoleHd;
            // Only administrators and agents may read these stats; any other role gets
            // ForbiddenException.
            Require.IsTrue<ForbiddenException>(role == UserRoleHd.Admin || role == UserRoleHd.Agent, () => new ForbiddenException("Staff roleHd required"));

            // A ticket counts only if it was created strictly between from and to, has no
            // migration event, and has a comment whose IsInternal is explicitly false and whose
            // user is set and not an end user; the projection takes the earliest such comment,
            // which that condition guarantees exists. The first ToList ends the query, so the
            // subtraction runs on loaded values.
            var tickets = TicketRepository.GetAllWithDeleted()
                .Where(t => t.CreationDate > from && t.CreationDate < to &&
                    !t.Events.OfType<TicketMigratedEvent>().Any() &&
                            t.Events.OfType<TicketCommentAddedEvent>().Any(c => c.IsInternal.HasValue && !c.IsInternal.Value && c.User != default && c.User.UserRoleHd != UserRoleHd.EndUser))
                .Select(t => new
                {
                    t.CreationDate,
                    FirstPublicCommentAddedDate = t.Events.OfType<TicketCommentAddedEvent>()
                        .Where(c => c.IsInternal.HasValue && !c.IsInternal.Value && c.User != default && c.User.UserRoleHd != UserRoleHd.EndUser).OrderBy(e => e.CreationDate).FirstOrDefault().CreationDate
                }).ToList().Select(t => new
                {
                    ReactionTime = t.FirstPublicCommentAddedDate - t.CreationDate
                }).ToList();

            var ticketsQuantity = tickets.Count;
            // No matching tickets give null rather than an empty list; Average below would throw
            // on an empty sequence.
            if (ticketsQuantity == 0)
            {
                return null;
            }

            // Buckets are in hours: under 1, 1 to under 8, 8 to under 24, and 24 or more with no
            // Max, so each ticket lands in exactly one and the percentages total 100. Example:
            // reactions of 30 min, 2 h, 3 h and 30 h give 25, 50, 0 and 25 percent.
            return new List<BaseReactionTimeTicketStatsModel>
            {
                new AverageReactionTimeTicketStatsModel
                {
                    // For that example the mean is (30 + 120 + 180 + 1800) / 4 = 532.5 minutes.
                    Average = tickets.Average(t => t.ReactionTime.TotalMinutes)
                },

                new ForPeriodReactionTimeTicketStatsModel
                {
                    Min = 0,
                    Max = 1,
                    Percentage = (double)tickets.Count(t => t.ReactionTime < TimeSpan.FromHours(1)) / ticketsQuantity * 100
                },
                   new ForPeriodReactionTimeTicketStatsModel
                {
                    Min = 1,
                    Max = 8,
                    Percentage = (double)tickets.Count(t => t.ReactionTime >= TimeSpan.FromHours(1) && t.ReactionTime < TimeSpan.FromHours(8)) / ticketsQuantity * 100
                },
                         new ForPeriodReactionTimeTicketStatsModel
                {
                    Min = 8,
                    Max = 24,
                    Percentage = (double)tickets.Count(t => t.ReactionTime >= TimeSpan.FromHours(8) && t.ReactionTime < TimeSpan.FromHours(24)) / ticketsQuantity * 100
                },
                          new ForPeriodReactionTimeTicketStatsModel
                {
                    Min = 24,
                    Percentage = (double)tickets.Count(t => t.ReactionTime >= TimeSpan.FromHours(24)) / ticketsQuantity * 100
                }
            };
        }
    }

}
