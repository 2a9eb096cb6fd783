/*
 * Holds a condition on a ticket's current source with a TicketFromMailSourceOperator. The source
 * values are stored serialized in Argument and rebuilt by GetArgumentAsArray.
 */
using System;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class TicketSourceCondition : AutomationCondition, ITicketConditionType
    {
        /// <summary>
        /// Applies even when the protected constructor is used, so IsNot is the starting operator.
        /// </summary>
        public TicketFromMailSourceOperator Operator { get; set; } = TicketFromMailSourceOperator.IsNot;

        public string Argument { get; set; }

        public TicketSourceCondition( TicketFromMailSourceOperator @operator, string[] argument )
        {
            Operator = @operator;
            Argument = CustomSerializer.Serialize( argument );
        }

        protected TicketSourceCondition()
        {
        }

        /// <summary>
        /// Each call deserializes afresh; changing the returned array does not change Argument.
        /// </summary>
        public string[] GetArgumentAsArray()
        {
            return CustomSerializer.Deserialize<string[]>( Argument );
        }

        public TicketConditionType Type => TicketConditionType.TicketSource;
    }
}
