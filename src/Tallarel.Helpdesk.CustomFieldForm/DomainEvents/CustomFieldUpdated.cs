/*
 * Domain event for an updated custom field, holding the field's Guid and an OriginSnapshot that
 * private setters keep as the constructor left them.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldUpdated : IDomainEvent
    {
        public CustomFieldUpdated(OriginSnapshot origin, Guid id)
        {
            Origin = origin;
            CustomFieldId = id;
        }

        /// <summary>
        /// Without arguments, CustomFieldId remains Guid.Empty and Origin null.
        /// </summary>
        public CustomFieldUpdated()
        {
        }

        public Guid CustomFieldId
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
