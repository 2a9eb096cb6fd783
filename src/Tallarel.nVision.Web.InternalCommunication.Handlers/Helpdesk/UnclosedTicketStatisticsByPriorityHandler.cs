/*
 * Reports open ticket counts for every non-deleted priority, in ascending Order. Ticket counts are
 * computed first as a dictionary keyed by priority id, using the same filter as the category
 * statistics: created within the last day, not closed and not deleted. The priority list then
 * drives the output, so priorities with no matching tickets still appear, with a count of zero.
 */
using System;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using ResponseModels = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using System.Linq;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class UnclosedTicketStatisticsByPriorityHandler : IHandle<UnclosedTicketStatisticsByPriorityModel>
    {
        private readonly IPriorityRepository _priorityRepository;
        private readonly ITicketRepository _ticketRepository;

        public UnclosedTicketStatisticsByPriorityHandler(ITicketRepository ticketRepository, IPriorityRepository priorityRepository)
        {
            _ticketRepository = ticketRepository;
            _priorityRepository = priorityRepository;

        }

        public IResponse Handle(UnclosedTicketStatisticsByPriorityModel request)
        {
            // This is the lower bound on CreationDate: one day before now, in UTC.
            DateTime toDateTime = DateTime.UtcNow.AddDays(-1);
            // Grouping yields one entry per priority id, so ToDictionary receives unique keys.
            // Take(10) caps how many priority counts are fetched.
            var ticketCountsByPriorityId = _ticketRepository.GetAll().Where(x => x.CreationDate > toDateTime && x.Status != TicketStatus.Closed && x.Deleted != true)
                        .GroupBy(x => new
                        {
                            priorityId = x.Priority.Id
                        })
                        .Select(x => new
                        {
                            priorityId = x.Key.priorityId,
                            count = x.Count()
                        })
                        .Take(10).ToDictionary(x => x.priorityId);
            // Only non-deleted priorities are listed, so counts for tickets whose priority is
            // deleted never reach the output.
            var priorities = _priorityRepository.GetAll().Where(x => x.Deleted != true).OrderBy(x => x.Order).ToList();
            // Looks up each priority's count by id. For example, a priority with id 3 that is
            // absent from the dictionary reports 0, and a null name becomes an empty string.
            return new ResponseModels.UnclosedTicketStatisticsByPriority
            {
                Data = priorities.Select(x => new ResponseModels.UnclosedTicketStatisticsByPriorityModel
                {
                    Count = ticketCountsByPriorityId.ContainsKey(x.Id) ? ticketCountsByPriorityId[x.Id].count : 0,
                    PriorityName = x.Name ?? string.Empty
                }).ToList()
            };
        }
    }
}
