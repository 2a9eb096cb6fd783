/*
 * Builds one domain AutomationCondition from a REST condition by choosing a factory from an
 * injected map keyed by condition type. It first resolves the type, splitting Updater into two
 * types by its operator. It then matches the runtime argument shape (string, string array or int
 * array) and asks the factory for that argument type to build the condition for the given trigger.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions;
using System;
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Automations
{
    class ConditionConverter
    {
        /// <summary>
        /// Must hold an entry for every type GetConditionType can return, including
        /// UpdaterTicketRole. The indexer throws KeyNotFoundException for a missing type.
        /// </summary>
        private readonly IDictionary<TicketConditionType, ISingleConditionFactory> _conditionFactories;

        public ConditionConverter(IDictionary<TicketConditionType, ISingleConditionFactory> conditionFactories)
        {
            _conditionFactories = conditionFactories;
        }

        public AutomationCondition CreateCondition(BaseNewCondition newCondition, AutomationTrigger automationTrigger)
        {
            // The type is resolved before the argument shape is inspected, so an unknown Type, or
            // an Updater operator that cannot be resolved, throws even for an unsupported
            // condition shape.
            TicketConditionType conditionType = GetConditionType(newCondition);

            // Cases match on runtime type, and the non-generic NewCondition carries a string
            // argument, which is why it uses GetFactory<string>.
            switch (newCondition)
            {
                case NewCondition c:
                    return GetFactory<string>(conditionType).Create(automationTrigger, c.Operator, c.Argument);
                case NewCondition<string[]> c:
                    return GetFactory<string[]>(conditionType).Create(automationTrigger, c.Operator, c.Argument);
                case NewCondition<int[]> c:
                    return GetFactory<int[]>(conditionType).Create(automationTrigger, c.Operator, c.Argument);
                default:
                    // Fully qualified because System and this exceptions namespace both define
                    // NotSupportedException.
                    throw new Tallarel.nVision.Web.Exceptions.NotSupportedException();
            }
        }

        private static TicketConditionType GetConditionType(BaseNewCondition newCondition)
        {
            // Parsing Type is case-sensitive, whereas the operator checks below ignore case.
            TicketConditionType ticketConditionType = 
                (TicketConditionType) Enum.Parse(typeof(TicketConditionType), newCondition.Type);
            // Updater is shared by two kinds of rule; the operator decides which.
            // OperatorIs is tried first, so a name defined in both enums stays Updater.
            if (ticketConditionType == TicketConditionType.Updater)
            {
                if (Enum.TryParse<OperatorIs>(newCondition.Operator, true, out _))
                {
                    return TicketConditionType.Updater;
                }

                if (Enum.TryParse<OperatorIsTicketRole>(newCondition.Operator, true, out _))
                {
                    return TicketConditionType.UpdaterTicketRole;
                }

                // Reached when the operator names a member of neither operator enum.
                throw new ArgumentException<TicketConditionType>("Unable to resolve the automation condition type",
                    ExceptionType.Undefined);
            }
            return ticketConditionType;
        }

        private ISingleConditionFactory<TA> GetFactory<TA>(TicketConditionType ticketConditionType)
        {
            // The as-cast yields null when the registered factory does not implement the interface
            // for TA, and the Create call in CreateCondition then throws NullReferenceException.
            return _conditionFactories[ticketConditionType] as ISingleConditionFactory<TA>;
        }
    }
}
