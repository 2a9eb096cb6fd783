/*
 * Abstract base for automation conditions; subclasses supply a predicate over any target type, and
 * each instance gets a new Guid Id.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public abstract class Condition
    {
        public abstract Func<TTarget, bool> Filter<TTarget>();

        public Guid Id { get; private set; }

        public virtual Automation Automation { get; protected set; }

        protected Condition()
        {
            Id = Guid.NewGuid();
        }
    }
}
