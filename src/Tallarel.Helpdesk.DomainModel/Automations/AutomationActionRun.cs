/*
 * Records the outcome of running a single automation action: whether it succeeded, which action
 * ran, the ticket event it produced, and the action's type copied at creation. Action runs belong
 * to an AutomationRun. The error classes below describe per-user failures, each told apart by a
 * fixed ErrorType string.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
// ReSharper disable VirtualMemberCallInConstructor

namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public class AutomationActionRun : IEntity<Guid>
    {
        public AutomationActionRun(bool succeeded, AutomationAction action, TicketEvent ticketEvent)
        {
            Id = Guid.NewGuid();
            Succeeded = succeeded;
            AutomationAction = action;
            TicketEvent = ticketEvent;
            // With a null action, ActionType keeps its enum default value rather than throwing.
            if (action != null)
            {
                ActionType = action.Type;
            }
        }

        /// <summary>
        /// Leaves Id empty and every field at its default. Only subclasses or reflection can call
        /// it.
        /// </summary>
        protected AutomationActionRun()
        {
                
        }

        public TicketActionType ActionType { get; protected set; }

        public virtual AutomationAction AutomationAction { get; protected set; }

        /// <summary>
        /// Unlike the other navigation properties, this has a public setter, so the owning run can
        /// be attached after construction.
        /// </summary>
        public virtual AutomationRun AutomationRun { get; set; }

        public Guid Id { get; private set; }

        public bool Succeeded { get; protected set; }

        public virtual TicketEvent TicketEvent { get; protected set; }
    }
 
    public abstract class TicketAutomationActionError : IEntity<Guid>
    {
        /// <summary>
        /// Each concrete error returns its own class name here as a fixed discriminator.
        /// </summary>
        public abstract string ErrorType { get; }

        public Guid Id { get; set; }
    }

    public class TicketAutomationActionUserDeletedError : TicketAutomationActionError
    {
        public override string ErrorType => "TicketAutomationActionUserDeletedError";
        public int UserId { get; set; }
    }

    public class TicketAutomationActionEmailSendError : TicketAutomationActionError
    {
        public override string ErrorType => "TicketAutomationActionEmailSendError";

        public int UserId { get; set; }
    }
}
