/*
 * Abstract base for automation actions; each new instance gets a fresh random Guid Id.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public abstract class Action
    {
        public Guid Id { get; private set; }

        public virtual Automation Automation { get; protected set; }

        protected Action()
        {
            Id = Guid.NewGuid();
        }
    }
}
