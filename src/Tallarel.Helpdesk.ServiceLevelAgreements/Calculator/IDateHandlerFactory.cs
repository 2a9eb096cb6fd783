/*
 * Contract for building an ordered list of date handlers for a metric from a start date.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
    public interface IDateHandlerFactory
    {
        LinkedList<DateChainHandler> BuildDateHandlers(Metric metric, DateTime dateFrom);
    }
}
