/*
 * Signals removal of a custom field form, carrying only its id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm
{
    public class CustomFieldFormRemoved : ASignalREvent
    {
        public CustomFieldFormRemoved(Guid customFieldFormId, OriginSnapshot origin)
        {
            Origin = origin;
            Id = customFieldFormId;
        }

        public override EventType EventType => EventType.CustomFieldFormRemoved;

        /// <summary>
        /// The setter is public and the group name is computed on each read, so changing Id moves
        /// the event to another group.
        /// </summary>
        public Guid Id { get; set; }

        public override string SubscriptionGroupName => EventType + Id.ToString();
    }
}
