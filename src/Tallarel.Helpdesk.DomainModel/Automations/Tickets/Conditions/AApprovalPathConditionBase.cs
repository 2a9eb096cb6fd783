/*
 * Shared base for approval-path conditions: it holds the user argument and reports ApprovalPath as
 * the condition type for every subclass.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public abstract class AApprovalPathConditionBase : AutomationCondition, IEntity<Guid>, ITicketConditionType
    {
        protected AApprovalPathConditionBase()
        {
        }

        public virtual User Argument { get; set; }

        public TicketConditionType Type => TicketConditionType.ApprovalPath;
    }
}
