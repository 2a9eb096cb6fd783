/*
 * Abstract visibility settings holding a mode, a quantifier of type ConditionOperator and a
 * collection of conditions; concrete subclasses such as the default settings supply the type.
 */
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public abstract class TicketVisibilitySettings : IEntity<Guid>
    {
        public virtual ICollection<TicketVisibilityCondition> Conditions { get; set; }

        public Guid Id { get; set; }

        public TicketVisibilityMode Mode { get; set; }

        public ConditionOperator Quantifier { get; set; }
    }
}
