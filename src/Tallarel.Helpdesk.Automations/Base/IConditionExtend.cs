/*
 * Contract for building a predicate over any target type from an extended condition.
 */
using Tallarel.Helpdesk.Automations.Tickets.TicketCondititions;
using System;

namespace Tallarel.Helpdesk.Automations.Base
{
    public interface IConditionExtend
    {
        Func<T, bool> Filter<T>(IExtendedCondition extendedCondition);
    }
}
