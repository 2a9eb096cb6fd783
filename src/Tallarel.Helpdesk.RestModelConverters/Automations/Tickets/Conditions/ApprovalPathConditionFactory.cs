/*
 * Builds an approval-path condition for an automation. An optional numeric user id is resolved to
 * the approver, and the operator name is parsed into an operator enum chosen by the trigger.
 * Creation and schedule triggers give a plain condition. The update trigger gives a "changed"
 * condition.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    class ApprovalPathConditionFactory: ISingleConditionFactory<string>
    {
        private readonly IUserService _userService;

        public ApprovalPathConditionFactory(IUserService userService)
        {
            _userService = userService;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            User approver = null;

            if (!string.IsNullOrEmpty(argument))
            {
                // An empty or null argument leaves approver null. Otherwise int.Parse throws
                // FormatException on non-numeric text, and Single throws InvalidOperationException
                // unless exactly one user has that id.
                int userId = int.Parse(argument);
                approver = _userService.GetUsers().Single(u => u.Id == userId);
            }

            // The user lookup has already run by this point, even when the trigger turns out to be
            // unsupported.
            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                    // Creation has its own operator enum, whose members have the same values in
                    // ApprovalPathOperator; Schedule and Update share ApprovalPathOperator. Only
                    // Update yields a "changed" condition.
                    return new ApprovalPathCondition((ApprovalPathOperator)(ApprovalPathOperatorForCreation)Enum.Parse(typeof(ApprovalPathOperatorForCreation), @operator, true),
                        approver);
                case AutomationTrigger.OnSchedule:
                    return new ApprovalPathCondition((ApprovalPathOperator)Enum.Parse(typeof(ApprovalPathOperator), @operator, true), approver);
                case AutomationTrigger.AfterUpdate:
                    return new ApprovalPathChangedCondition((ApprovalPathOperator)Enum.Parse(typeof(ApprovalPathOperator), @operator, true), 
                        approver);
                default:
                    // Any trigger outside the three handled values throws
                    // System.NotSupportedException.
                    throw new NotSupportedException();
            }
        }
    }
}
