/*
 * Domain event raised for a newly added custom field form, holding the form's Guid and an
 * OriginSnapshot that only the constructor assigns.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.DomainEvents
{
    public class CustomFieldFormAdded : IDomainEvent
    {
        public CustomFieldFormAdded(OriginSnapshot origin, Guid customFieldFormId)
        {
            Origin = origin;
            CustomFieldFormId = customFieldFormId;
        }

        /// <summary>
        /// In this form, CustomFieldFormId defaults to Guid.Empty and Origin to null.
        /// </summary>
        public CustomFieldFormAdded()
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
