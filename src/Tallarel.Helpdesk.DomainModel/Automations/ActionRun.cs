/*
 * Records one outcome of running an automation action against a ticket event, keeping whether it
 * succeeded, the action, the event and the action's type.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public class ActionRun : IEntity<Guid>
    {
        public Guid Id { get; private set; }

        public bool Succeeded { get; protected set; }

        /// <summary>
        /// Type of the action. Is not set when <see cref="Action"/> is null,
        /// when this ActionRun entry represents "no action" taken.
        /// </summary>
        public TicketActionType ActionType { get; protected set; }

        public virtual Action Action { get; protected set; }

        public virtual TicketEvent TicketEvent { get; protected set; }

        public virtual AutomationRun AutomationRun { get; set; }

        public ActionRun(bool succeeded, Action action, TicketEvent ticketEvent)
        {
            Id = Guid.NewGuid();
            Succeeded = succeeded;
            Action = action;
            TicketEvent = ticketEvent;

            // ActionType is copied only when the action exposes a ticket action type; otherwise,
            // including a null action, it stays at its default value.
            if (action is IActionType<TicketActionType>)
            {
                ActionType = ((IActionType<TicketActionType>) action).Type;
            }
        }

        /// <summary>
        /// Leaves Id as Guid.Empty and every other member at its default.
        /// </summary>
        protected ActionRun()
        {
        }
    }
}
