/*
 * Signals changes to a custom field form, copying its id, name and category ids at construction
 * and keying its group on the form id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm
{
    public class CustomFieldFormUpdated : ASignalREvent
    {
        public CustomFieldFormUpdated(DomainModel.CustomFieldForms.CustomFieldForm customFieldForm, OriginSnapshot origin)
        {
            Name = customFieldForm.Name;
            // A new list snapshots the category ids now, so later edits to the form's categories
            // do not change this event.
            CategoriesIds = customFieldForm.Categories.Select(x => x.Id).ToList();
            Origin = origin;
            Id = customFieldForm.Id;
        }

        public List<Guid> CategoriesIds { get; }
        public override EventType EventType => EventType.CustomFieldFormUpdated;

        public Guid Id { get; }

        public string Name { get; }

        public override string SubscriptionGroupName => EventType + Id.ToString();
    }
}
