/*
 * Holds a condition on a ticket's source changing, with a TicketFromMailSourceOperator and a list
 * of source values. The list is kept as one serialized string and turned back into an array on
 * request.
 */
using System;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class TicketSourceChangedCondition : AutomationCondition, ITicketConditionType
    {
        /// <summary>
        /// The initializer also runs for the protected constructor, so a bare instance starts with
        /// IsNot.
        /// </summary>
        public TicketFromMailSourceOperator Operator { get; set; } = TicketFromMailSourceOperator.IsNot;

        public string Argument { get; set; }

        public TicketSourceChangedCondition( TicketFromMailSourceOperator @operator, string[] argument )
        {
            Operator = @operator;
            // Stored in serialized form; read it back through GetArgumentAsArray.
            Argument = CustomSerializer.Serialize( argument );
        }

        protected TicketSourceChangedCondition()
        {
        }

        /// <summary>
        /// Deserializes Argument on each call, so every call returns a new array.
        /// </summary>
        public string[] GetArgumentAsArray()
        {
            return CustomSerializer.Deserialize<string[]>( Argument );
        }

        public TicketConditionType Type => TicketConditionType.TicketSource;
    }
}
