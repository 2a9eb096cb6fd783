/*
 * Concrete event type for per-user settings changes. Like the default-settings event, it adds no
 * data and hands the id, both snapshots and the origin to its base unchanged.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents
{
    public class UserTicketVisibilitySettingsChanged : TicketVisibilitySettingsChanged
    {
        public UserTicketVisibilitySettingsChanged( Guid ticketVisibilitySettingsIds,  UserTicketVisibilitySettingsDomainEventModel previousSettings, UserTicketVisibilitySettingsDomainEventModel currentSettings, OriginSnapshot origin) : base(ticketVisibilitySettingsIds, previousSettings, currentSettings, origin)
        {
        }
    }
}
