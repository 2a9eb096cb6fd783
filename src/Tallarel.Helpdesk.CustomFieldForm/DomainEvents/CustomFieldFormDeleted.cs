/*
 * Domain event for a deleted custom field form: it records the form's Guid and the OriginSnapshot,
 * and private setters stop outside code from changing either.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldFormDeleted : IDomainEvent
    {
        public CustomFieldFormDeleted(OriginSnapshot origin, Guid id)
        {
            Origin = origin;
            CustomFieldFormId = id;
        }

        /// <summary>
        /// Leaves CustomFieldFormId as Guid.Empty and Origin as null.
        /// </summary>
        public CustomFieldFormDeleted()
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
