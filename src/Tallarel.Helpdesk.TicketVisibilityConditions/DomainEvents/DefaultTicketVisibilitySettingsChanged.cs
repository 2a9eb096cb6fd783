/*
 * Concrete event type that adds no data. It passes the settings id, the before and after snapshots
 * and the origin to its base, so handlers tell it apart from the per-user event only by type.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents
{
    public class DefaultTicketVisibilitySettingsChanged : TicketVisibilitySettingsChanged
    {
        public DefaultTicketVisibilitySettingsChanged(Guid ticketVisibilitySettingsIds, UserTicketVisibilitySettingsDomainEventModel previousSettings, UserTicketVisibilitySettingsDomainEventModel currentSettings,
            OriginSnapshot origin) : base(ticketVisibilitySettingsIds, previousSettings, currentSettings, origin)
        {
        }
    }
}
