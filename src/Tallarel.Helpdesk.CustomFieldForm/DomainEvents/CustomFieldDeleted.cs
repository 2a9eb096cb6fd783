/*
 * Domain event for a removed custom field, carrying the deleted field's Guid and the
 * OriginSnapshot passed in; private setters keep both values as constructed.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldDeleted : IDomainEvent
    {
        public CustomFieldDeleted(OriginSnapshot origin, Guid id)
        {
            Origin = origin;
            CustomFieldId = id;
        }

        /// <summary>
        /// Without arguments, CustomFieldId stays Guid.Empty and Origin stays null.
        /// </summary>
        public CustomFieldDeleted()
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
