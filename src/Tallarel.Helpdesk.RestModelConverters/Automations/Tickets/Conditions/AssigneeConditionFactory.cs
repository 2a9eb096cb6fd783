/*
 * Builds an assignee condition for a ticket automation. The argument is resolved to a user, then
 * the trigger picks the condition type: a current-assignee check for creation and scheduled runs,
 * an assignee-changed check for updates.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using System.Linq;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;
    using global::Tallarel.Helpdesk.Users;

    internal class AssigneeConditionFactory : ISingleConditionFactory<string>
    {
        private readonly IUserService _userService;

        public AssigneeConditionFactory(IUserService userService)
        {
            _userService = userService;
        }

        /// <param name="argument">Can be empty (unset) if trigger is AutomationTrigger.AfterUpdate</param>
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            DomainModel.Users.User user = null;
            // An empty argument leaves the user null; otherwise it must parse as an int (else
            // FormatException) and match exactly one user, since Single throws when there are none
            // or several.
            if (!string.IsNullOrEmpty(argument))
            {
                var userId = int.Parse(argument);
                user = _userService.GetUsers().Single(u => u.Id == userId);
            }

            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // Enum.Parse ignores case and throws when the operator string names no member
                    // of the enum.
                    return new AssigneeCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true), user);

                case AutomationTrigger.AfterUpdate:
                    return new AssigneeChangedCondition((FullChangedWithSetOperator)Enum.Parse(typeof(FullChangedWithSetOperator), @operator, true), user);

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
