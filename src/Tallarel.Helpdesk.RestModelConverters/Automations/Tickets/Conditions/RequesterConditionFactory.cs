/*
 * Builds a requester condition from an operator name and an optional user id. The user is loaded
 * through the user service, and then the trigger chooses between the plain and the changed
 * condition class.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.Users;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    /// <summary>
    /// The argument is an optional user id. Null or empty leaves the user null.
    /// </summary>
    public class RequesterConditionFactory : ISingleConditionFactory<string>
    {
        private readonly IUserService _userService;
        public RequesterConditionFactory(IUserService userService)
        {
            _userService = userService;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // The approval-path factory filters GetUsers with Single, while this factory looks the
            // user up directly with Get. A non-numeric id throws FormatException from int.Parse
            // before any trigger check.
            DomainModel.Users.User user = 
                !string.IsNullOrEmpty(argument) ? 
                _userService.Get(int.Parse(argument)) : 
                null;

            switch (trigger)
            {
                // Schedule and Creation share FullOperatorIs. Update parses
                // FullChangedWithSetOperator, so operator names differ by trigger.
                case AutomationTrigger.OnSchedule:
                case AutomationTrigger.AfterCreation:
                    return new RequesterCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true), user);
                case AutomationTrigger.AfterUpdate:
                    return new RequesterChangedCondition((FullChangedWithSetOperator)Enum.Parse(typeof(FullChangedWithSetOperator), @operator, true), user);
                default:
                    // Any trigger other than the three handled above throws here, after the user
                    // lookup has already run.
                    throw new NotSupportedException();
            }
        }
    }
}
