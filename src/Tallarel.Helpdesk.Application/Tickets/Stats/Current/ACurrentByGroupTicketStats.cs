/*
 * Counts tickets per group key and combines several such counts into one result. The abstract base
 * fetches tickets from the repository with the given filters, groups them by a key selector each
 * subclass supplies, and returns key-to-count pairs. The aggregator calls the category, priority
 * and status services with the same filters and packs their dictionaries into one model, and the
 * extension method runs any stats service with no filters.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current
{
    public abstract class ACurrentByGroupTicketStats<TGroupBy> : ICurrentStatsService<IDictionary<TGroupBy, int>>
    {
        protected readonly ITicketRepository TicketRepository;

        protected ACurrentByGroupTicketStats(ITicketRepository ticketRepository)
        {
            TicketRepository = ticketRepository;
        }

        public IDictionary<TGroupBy, int> Get(IEnumerable<IFilter<Ticket>> filters)
        {
            // Null filters become an empty sequence, so a null argument fetches with no filtering
            // instead of passing null to the repository.
            var intermediateResults = TicketRepository.Get(filters ?? Enumerable.Empty<IFilter<Ticket>>())
                .GroupBy(GroupByExpression)
                .Select(grouping => new
                {
                    ticketStatsKey = grouping.Key,
                    ticketStatsValue = grouping.Count()
                });

            // GroupBy yields each key once, so ToDictionary cannot hit a duplicate, and no
            // matching tickets give an empty dictionary. Example: three tickets where two share
            // status A and one has status B give {A: 2, B: 1}.
            return intermediateResults.ToDictionary(grouping => grouping.ticketStatsKey, grouping => grouping.ticketStatsValue);
        }
        /// <summary>
        /// Each subclass returns the key selector that Get groups by.
        /// </summary>
        protected abstract Expression<Func<Ticket, TGroupBy>> GroupByExpression { get; }
    }

    public class AggregatedCurrentStatsService : IAggregatedCurrentStatsService
    {
        private readonly ByPriority.ITicketByPriorityStatsService _ticketByPriorityStatsService;
        private readonly ByStatus.ITicketByStatusStatsService _ticketByStatusStatsService;
        private readonly ByCategory.ITicketsByCategoryStatsService _ticketsByCategoryStatsService;

        public AggregatedCurrentStatsService(ByPriority.ITicketByPriorityStatsService ticketByPriorityStatsService,
            ByStatus.ITicketByStatusStatsService ticketByStatusStatsService,
            ByCategory.ITicketsByCategoryStatsService ticketsByCategoryStatsService)
        {
            _ticketByPriorityStatsService = ticketByPriorityStatsService;
            _ticketByStatusStatsService = ticketByStatusStatsService;
            _ticketsByCategoryStatsService = ticketsByCategoryStatsService;
        }

        /// <summary>
        /// The filters go unchanged to all three services; any null handling is left to them.
        /// </summary>
        public AggregatedCurrentStatsServiceModel Get(IEnumerable<IFilter<Ticket>> filters)
        {
            var result = new AggregatedCurrentStatsServiceModel
            {
                Categories = _ticketsByCategoryStatsService.Get(filters),
                Priorities = _ticketByPriorityStatsService.Get(filters),
                Statuses = _ticketByStatusStatsService.Get(filters)
            };

            return result;
        }
    }

    public class AggregatedCurrentStatsServiceModel
    {
        [Required]
        public System.Collections.Generic.IDictionary<System.Guid, int> Categories { get; set; }

        [Required]
        public System.Collections.Generic.IDictionary<System.Guid, int> Priorities { get; set; }

        [Required]
        public System.Collections.Generic.IDictionary<Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus, int> Statuses { get; set; }
    }

    public static class CurrentStatServiceExtensions
    {
        public static TModel Get<TModel>(this ICurrentStatsService<TModel> service)
        {
            return service.Get(Enumerable.Empty<IFilter<Ticket>>());
        }
    }
}
