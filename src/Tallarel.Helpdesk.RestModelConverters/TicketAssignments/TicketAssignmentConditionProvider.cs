/*
 * Routes each incoming ticket assignment condition to the factory registered for its Type. Adding
 * a condition kind means adding a dictionary entry and a factory.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments
{
    public class TicketAssignmentConditionProvider
    {
        private readonly IDictionary<TicketAssignmentConditionType, ISingleTicketAssignmentConditionFactory> _conditions;

        public TicketAssignmentConditionProvider(IDictionary<TicketAssignmentConditionType, ISingleTicketAssignmentConditionFactory> conditions)
        {
            _conditions = conditions;
        }


        public DomainModel.TicketAssignmentCondition.TicketAssignmentCondition CreateCondition(
            BaseTicketAssignmentCondition newTicketAssignmentCondition)
        {
            // The indexer throws KeyNotFoundException when no factory is registered for the Type.
            return _conditions[newTicketAssignmentCondition.Type].Create(newTicketAssignmentCondition);
        }
    }
}
