/*
 * Signals a newly added custom field form, copying its id, name and category ids at construction
 * and keying its group on the form id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm
{
    public class CustomFieldFormAdded : ASignalREvent
    {
        public CustomFieldFormAdded(DomainModel.CustomFieldForms.CustomFieldForm customFieldForm, OriginSnapshot origin)
        {
            Name = customFieldForm.Name;
            // Copied into a new list here, so later changes to the form's categories are not
            // reflected in the event.
            CategoriesIds = customFieldForm.Categories.Select(x => x.Id).ToList();
            Origin = origin;
            Id = customFieldForm.Id;
        }

        public List<Guid> CategoriesIds { get; }

        public override EventType EventType => EventType.CustomFieldFormAdded;

        public Guid Id { get; }

        public string Name { get; }

        public override string SubscriptionGroupName => EventType + Id.ToString();
    }
}
