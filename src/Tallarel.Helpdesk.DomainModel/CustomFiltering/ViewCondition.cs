/*
 * Base for one condition of a view. Each instance gets a fresh Id, states its Subject, and can
 * copy itself under a new Id.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public abstract class ViewCondition : ICloneableWithNewId<ViewCondition>
    {
        public Guid Id { get; protected set; }
        public int Order { get; set; }
        public virtual View View { get; protected set; }

        public abstract Subject Subject { get; }

        public abstract ViewCondition CloneWithNewId();

        protected ViewCondition()
        {
            Id = Guid.NewGuid();
        }
    }
}
