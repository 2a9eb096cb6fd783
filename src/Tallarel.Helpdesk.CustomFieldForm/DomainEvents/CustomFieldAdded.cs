/*
 * Domain event recording that a custom field was added; it holds the field's Guid and an
 * OriginSnapshot, both fixed at construction because their setters are private.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldAdded : IDomainEvent
    {
        public CustomFieldAdded(OriginSnapshot origin, Guid customFieldFormId)
        {
            Origin = origin;
            // The Guid passed as the second argument becomes CustomFieldId.
            CustomFieldId = customFieldFormId;
        }

        /// <summary>
        /// Called without arguments, CustomFieldId stays Guid.Empty and Origin stays null.
        /// </summary>
        public CustomFieldAdded()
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
