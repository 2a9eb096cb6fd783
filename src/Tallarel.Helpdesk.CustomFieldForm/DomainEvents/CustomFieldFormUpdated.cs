/*
 * Domain event signalling a change to a custom field form, identified by its Guid and paired with
 * an OriginSnapshot; only the constructor assigns these values.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldFormUpdated : IDomainEvent
    {
        public CustomFieldFormUpdated(OriginSnapshot origin, Guid id)
        {
            Origin = origin;
            CustomFieldFormId = id;
        }

        /// <summary>
        /// With no arguments, CustomFieldFormId is Guid.Empty and Origin is null.
        /// </summary>
        public CustomFieldFormUpdated()
        {
        }

        public Guid CustomFieldFormId
        {
            get;
            private set;
        }

        public OriginSnapshot Origin
        {
            get;
            private set;
        }
    }
}
