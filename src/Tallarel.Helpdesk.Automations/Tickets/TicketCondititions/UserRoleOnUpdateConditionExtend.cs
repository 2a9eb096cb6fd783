/*
 * Builds the predicate for UserRoleOnUpdateCondition. The operator is read once, when the
 * predicate is built. Each call of the predicate looks up, through the user service, the role of
 * the user who started a ticket event, and compares it with the condition's role. Targets without
 * a user origin give no role and fail both operators.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class UserRoleOnUpdateConditionExtend : IConditionExtend
    {
        private readonly IUserService _userService;

        public UserRoleOnUpdateConditionExtend(IUserService userService)
        {
            _userService = userService;
        }

        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            // Any other kind of extended condition throws InvalidCastException here.
            var condition = (UserRoleOnUpdateCondition)extendedCondition;
            switch (condition.Operator)
            {
                case OperatorIs.Is:
                    return t =>
                    {
                        var originUserRole = GetOriginUserRoleForTicketEvent(t);
                        return originUserRole.HasValue && originUserRole.Value == condition.Argument;
                    };
                   
                case OperatorIs.IsNot:
                    return t =>
                    {
                        var originUserRole = GetOriginUserRoleForTicketEvent(t);
                        // A missing role makes this false as well, so IsNot is not the negation of
                        // Is.
                        return originUserRole.HasValue && originUserRole.Value != condition.Argument;
                    };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private UserRole? GetOriginUserRoleForTicketEvent<TEvent>(TEvent t)
        {
            if (!(t is TicketEvent) || (t as TicketEvent).Origin.Type != DomainCore.OriginContext.OriginType.User)
            {
                // do not count those
                return null;
            }

            User user = null;
            // The boolean result is not read. The role comes from whatever the out parameter
            // holds, and a null user gives a null role.
            _userService.TryGetUser((t as TicketEvent).Origin.UserId.Value, out user);
            return user?.UserRole;
        }
    }
}
