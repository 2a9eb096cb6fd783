/*
 * Converts a ticket visibility settings update request into an updater for the settings named by
 * its string Id, copying quantifier and mode and translating conditions through the base class
 * ConvertCondition.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.RestModels.TicketVisibility;

namespace Tallarel.Helpdesk.RestModelConverters.Users
{
    internal class TicketVisibilitySettingsUpdateConverter : TicketVisibilitySettingsUpdateConverterBase,
        IRestModelConverter<TicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
    {
        public TicketVisibilitySettingsUpdater Convert(TicketVisibilitySettingsUpdate restModel)
        {
            return new TicketVisibilitySettingsUpdater
            {
                Id = System.Guid.Parse(restModel.Id),
                Operator = restModel.Quantifier,
                TicketVisibilityMode = restModel.Mode,
                Conditions = restModel.Conditions != null ? restModel.Conditions.Select(ConvertCondition)
                    .ToArray() : new TicketVisibilityConditionsBaseUpdater[] {}
            };
        }
    }
}
