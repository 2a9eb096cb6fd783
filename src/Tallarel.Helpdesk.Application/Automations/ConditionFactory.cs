/*
 * Creates automation conditions by mapping the request's Type text to a TicketConditionType. It
 * then hands the trigger, operator and argument to the single-condition factory registered for
 * that type. Only the NewCondition subtype, which carries a string argument, is handled, and any
 * other subtype throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.Automations.Tickets.TicketCondititions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.Application.Automations
{
    public class ConditionFactory : IConditionFactory
    {
        /// <summary>
        /// Each ConditionFactory instance builds its own table of twelve per-type factories; a
        /// parsed type missing from the table makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<TicketConditionType, ISingleConditionFactory> _conditionFactories =
            new Dictionary<TicketConditionType, ISingleConditionFactory>()
                {
                    {TicketConditionType.Subject, new SubjectConditionFactory()},
                    {TicketConditionType.Status, new StatusConditionFactory()},
                    {TicketConditionType.Description, new DescriptionConditionFactory()},
                    {TicketConditionType.Priority, new PriorityConditionFactory()},
                    {TicketConditionType.Category, new CategoryConditionFactory()},
                    {TicketConditionType.Requester, new RequesterConditionFactory()},
                    {TicketConditionType.RelatedDevice, new RelatedDeviceConditionFactory()},
                    {TicketConditionType.RelatedDeviceDepartment, new RelatedDeviceDepartmentConditionFactory()},
                    {TicketConditionType.PublicCommentAdded, new PublicCommentAddedConditionFactory()},
                    {TicketConditionType.InternalCommentAdded, new InternalCommentAddedConditionFactory()},
                    {TicketConditionType.LastUpdated, new LastUpdatedConditionFactory()},
                    {TicketConditionType.UserRole, new UserRoleConditionFactory()},

                };

        public Condition CreateCondition(BaseNewCondition newCondition, AutomationTrigger automationTrigger)
        {
            // The parse runs before the subtype check, so an unknown Type name throws
            // ArgumentException even for an unsupported subtype.
            var ticketConditionType = (TicketConditionType)Enum.Parse(typeof(TicketConditionType), newCondition.Type);
            if (newCondition is NewCondition)
            {
                // The string type argument matches the NewCondition Argument passed below.
                var factory = GetFactory<string>(ticketConditionType);

                return factory.Create(automationTrigger, newCondition.Operator, 
                    ((NewCondition) newCondition).Argument);
            }
            throw new NotSupportedException();
        }

        private ISingleConditionFactory<TA> GetFactory<TA>(TicketConditionType ticketConditionType)
        {
            // The as cast yields null when the registered factory does not implement the generic
            // interface for TA, and the Create call in CreateCondition then throws
            // NullReferenceException.
            return _conditionFactories[ticketConditionType] as ISingleConditionFactory<TA>;
        }
    }
}
