/*
 * Counts tickets by status, taking only tickets created in the last day (UTC) that are neither
 * closed nor deleted. It returns one entry for each TicketStatus value except Closed, so statuses
 * with no matching tickets still appear with a count of zero. No field of the request is read.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using UnclosedTicketStatisticsByStatusModel = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk.UnclosedTicketStatisticsByStatusModel;

using System;
using System.Linq;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class UnclosedTicketStatisticsByStatusHandler : IHandle<UnclosedTicketStatisticsByStatusModel>
    {
        private readonly ITicketRepository _ticketRepository;

        public UnclosedTicketStatisticsByStatusHandler(ITicketRepository ticketRepository) 
        {
            _ticketRepository = ticketRepository;
        }
        public IResponse Handle(UnclosedTicketStatisticsByStatusModel request)
        {
            // The cutoff is exactly 24 hours before now in UTC. Only tickets with CreationDate
            // strictly later than it are counted.
            var toDateTime = DateTime.UtcNow.AddDays(-1);

            // Grouped counts keyed by status. Only statuses that have at least one matching ticket
            // become keys.
            var query = _ticketRepository.GetAll()
                .Where(x => x.CreationDate > toDateTime && x.Status != TicketStatus.Closed && !x.Deleted)
                .GroupBy(x => x.Status)
                .OrderBy(x => x.Key)
                .Select(x => new { status = x.Key, count = x.Count() })
                .ToDictionary(x => x.status);

            // The full set of statuses to report, taken from the enum itself, so Closed is the
            // only one left out. They come in Enum.GetValues order, which is ascending by
            // underlying value.
            var allStatus = Enum.GetValues(typeof(TicketStatus))
                .Cast<TicketStatus>()
                .Except(new System.Collections.Generic.List<TicketStatus> { TicketStatus.Closed })
                .ToList();

            // A status with no key in the query gets Count 0. For example, three matching tickets
            // of one status and none of another give 3 and 0. Status is sent as the enum member's
            // name.
            return new UnclosedTicketStatisticsByStatus
            {
                Data = allStatus.Select(x => new EventHub.Model.Response.Helpdesk.UnclosedTicketStatisticsByStatusModel
                {
                    Count = query.ContainsKey(x) ? query[x].count : 0,
                    Status = x.ToString()
                }).ToList()
            };
        }
    }
}
