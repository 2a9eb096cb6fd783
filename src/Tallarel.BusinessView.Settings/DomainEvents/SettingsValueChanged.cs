/*
 * Domain event raised by SettingsService.Update only when a stored value changes. OldValue holds
 * the previous JSON string, while NewValue holds the typed object passed in. Unlike the other
 * properties, Origin stays settable after construction.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Settings.DomainEvents
{
    public class SettingsValueChanged : IDomainEvent
    {
        public SettingsValueChanged(SettingsKey settingsKey, object oldValue,
            object newValue, Origin origin)
        {
            SettingsKey = settingsKey;
            OldValue = oldValue;
            NewValue = newValue;
            Origin = origin;
        }

        public object NewValue { get; }

        public object OldValue { get; }

        public Origin Origin { get; set; }

        public SettingsKey SettingsKey { get; }
    }
}
