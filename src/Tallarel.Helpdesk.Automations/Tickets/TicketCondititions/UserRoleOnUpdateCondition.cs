/*
 * Stores a condition on the role of the user behind a ticket update: an OperatorIs, and a UserRole
 * to compare with. It has no filter of its own. UserRoleOnUpdateConditionExtend casts it back from
 * IExtendedCondition and evaluates it with the user service.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class UserRoleOnUpdateCondition : Condition, IEntity<Guid>, ITicketConditionType, IExtendedCondition
    {
        public TicketConditionType Type => TicketConditionType.Updater;

        public UserRole Argument { get; set; }

        public OperatorIs Operator { get; set; }

        public UserRoleOnUpdateCondition(OperatorIs @operator, UserRole argument)
        {
            Operator = @operator;
            Argument = argument;
        }

        protected UserRoleOnUpdateCondition()
        {
            
        }

        /// <summary>
        /// Calling this always throws, so callers must route this condition through the extend.
        /// </summary>
        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        }
    }
}
