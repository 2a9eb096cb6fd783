/*
 * Abstract base for visibility-settings change events, implementing IDomainEvent. It carries a
 * settings id, snapshots of the settings before and after the change, and the origin of the
 * change. The constructor stores all four values without checks, and the setters are protected, so
 * only subclasses can change them after construction.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents
{
    public abstract class TicketVisibilitySettingsChanged : IDomainEvent
    {
        protected TicketVisibilitySettingsChanged(Guid ticketVisibilitySettingsIds, UserTicketVisibilitySettingsDomainEventModel previousSettings, UserTicketVisibilitySettingsDomainEventModel currentSettings, OriginSnapshot origin)
        {
            TicketVisibilitySettingsIds = ticketVisibilitySettingsIds;
            Origin = origin;
            PreviousSettings = previousSettings;
            CurrentSettings = currentSettings;
        }

        public UserTicketVisibilitySettingsDomainEventModel CurrentSettings { get; protected set; }
        public OriginSnapshot Origin { get; protected set; }

        public UserTicketVisibilitySettingsDomainEventModel PreviousSettings { get; protected set; }
        public Guid TicketVisibilitySettingsIds { get; protected set; }
    }
}
