/*
 * Contract for managing visibility settings: creating defaults for a user, cloning one settings
 * record onto several others, querying with filters and an order, restoring defaults, applying
 * updates through a TicketVisibilitySettingsUpdater, and removing a user's settings. Users are
 * addressed by int id and settings records by Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions
{
    public interface IUserTicketVisibilitySettingsService
    {
        void AddDefaultTicketVisibilitySettings(int userId);
        void CloneTicketVisibilitySettingsTo(Guid source, Guid[] destination);
        IQueryable<UserTicketVisibilitySettings> Get(IEnumerable<IFilter<UserTicketVisibilitySettings>> filters,
            IOrder<UserTicketVisibilitySettings> order);

        DefaultTicketVisibilitySettings GetDefaultTicketVisibilitySettings();

        void RemoveTicketVisibilitySettings(int userId);

        void RestoreDefaultTicketVisibilitySettings(Guid id);

        void Update(TicketVisibilitySettingsUpdater updater);

        void UpdateDefaultSettings(TicketVisibilitySettingsUpdater updater);
    }
}
