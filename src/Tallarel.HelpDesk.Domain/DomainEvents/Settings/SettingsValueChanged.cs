/*
 * Domain event for a change to one local setting. It holds the key, the old and new values as
 * untyped objects, and where the change came from. The key and values are fixed at construction.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.DomainEvents.Settings
{
    public class SettingsValueChanged : IDomainEvent
    {
        public SettingsValueChanged(LocalSettingsKey settingsKey, object oldValue, object newValue, Origin origin )
        {
            SettingsKey = settingsKey;
            OldValue = oldValue;
            NewValue = newValue;
            Origin = origin;
        }
        
        public LocalSettingsKey SettingsKey { get; }

        /// <summary>
        /// Untyped, so consumers must cast according to the settings key.
        /// </summary>
        public object NewValue { get; }
        public object OldValue { get; }

        /// <summary>
        /// The only settable member, so the origin can be replaced after the event is built.
        /// </summary>
        public OriginSnapshot Origin { get ; set ; }
    }
}
