/*
 * Contract for processing one ticket and metric pair, with no return value.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    public interface IServiceLevelAgreementOnFreeWorkDayChangedProcessor
    {
        void Process(Ticket ticket, Metric metric);
    }
}
