/*
 * Contract for building, per ticket and metric, the handler chain that MetricMetadata is passed
 * through, with an optional current time.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
    internal interface IChainHandlerBuilder
    {
        ChainHandler BuildChainHandler(Ticket ticket, Metric metric, DateTime? now);
    }
}
