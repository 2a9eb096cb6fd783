/*
 * Pairs every metric flagged to use free work days with every non-deleted ticket and passes each
 * qualifying pair to the free-work-day change processor, then saves once. Both lists are loaded
 * into memory first, so the nested loops run over fixed snapshots. The unit of work gathers the
 * changes made during the loops until the final save.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Processors;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    public class FreeWorkDaysProcessor : IFreeWorkDaysProcessor
    {
        private readonly IMetricRepository _metricRepository;
        private readonly IServiceLevelAgreementOnFreeWorkDayChangedProcessor _serviceLevelAgreementOnFreeWorkDayChangedProcessor;

        private readonly ITicketMetricEventService _ticketMetricEventService;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public FreeWorkDaysProcessor(
            ITicketRepository ticketRepository,
            IMetricRepository metricRepository,
            IServiceLevelAgreementOnFreeWorkDayChangedProcessor serviceLevelAgreementOnFreeWorkDayChangedProcessor,
            IUnitOfWork unitOfWork,
            ITicketMetricEventService ticketMetricEventService)
        {
            _ticketRepository = ticketRepository;
            _metricRepository = metricRepository;
            _serviceLevelAgreementOnFreeWorkDayChangedProcessor = serviceLevelAgreementOnFreeWorkDayChangedProcessor;
            _unitOfWork = unitOfWork;
            _ticketMetricEventService = ticketMetricEventService;
        }

        public void Process()
        {
            // ToList runs each query once; without it the ticket query would be run again for
            // every metric in the outer loop.
            var metrics = _metricRepository.GetAll().Where(m => m.UseFreeWorkDays).ToList();
            var tickets = _ticketRepository.GetAll().Where(t => !t.Deleted).ToList();

            foreach (var metric in metrics)
            {
                foreach (var ticket in tickets)
                {
                    if (IsTicketProcessingNeeded(metric, ticket))
                    {
                        _serviceLevelAgreementOnFreeWorkDayChangedProcessor.Process(ticket, metric);
                    }
                }
            }

            // Called once after all pairs are handled, so if any Process call throws, this method
            // never reaches a save.
            _unitOfWork.SaveChanges();
        }

        private bool IsTicketProcessingNeeded(Metric metric, Ticket ticket)
        {
            // A pair qualifies when the ticket was created no earlier than the metric, before the
            // metric's archive date if there is one, and no overrun is recorded for it. Example:
            // for a metric created on day 1 and archived on day 10, a ticket created on day 10
            // fails because the archive check is strict, while one created on day 9 passes.
            bool isAfterCreationDate = metric.CreationDate <= ticket.CreationDate;
            bool isBeforeArchiveDate = metric.ArchiveDate == null || metric.ArchiveDate > ticket.CreationDate;

            return isAfterCreationDate && isBeforeArchiveDate && !_ticketMetricEventService.HasTicketOverRunMetric(ticket, metric);
        }
    }
}
