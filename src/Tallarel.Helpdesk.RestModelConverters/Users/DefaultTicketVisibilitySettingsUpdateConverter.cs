/*
 * Converts the default ticket visibility settings request into an updater whose Id is Guid.Empty.
 * It copies the quantifier and mode, translates each condition through the base class
 * ConvertCondition, and turns a null condition list into an empty array.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.RestModels.TicketVisibility;

namespace Tallarel.Helpdesk.RestModelConverters.Users
{
    internal class DefaultTicketVisibilitySettingsUpdateConverter : TicketVisibilitySettingsUpdateConverterBase,
        IRestModelConverter<DefaultTicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
    {
        public TicketVisibilitySettingsUpdater Convert(DefaultTicketVisibilitySettingsUpdate restModel)
        {
            return new TicketVisibilitySettingsUpdater
            {
                Id = System.Guid.Empty,
                Operator = restModel.Quantifier,
                TicketVisibilityMode = restModel.Mode,
                Conditions = restModel.Conditions != null ? restModel.Conditions.Select(ConvertCondition)
                    .ToArray() : new TicketVisibilityConditionsBaseUpdater[] {}
            };
        }
    }
}
