/*
 * Event announcing a setting's new value to the SettingsValueChanged group, carrying the numeric
 * key, its SettingsKey name and the new text value.
 */
using SettingsKey = Tallarel.BusinessView.Settings.SettingsKey;

namespace Tallarel.BusinessView.SignalR.SignalREvents.Settings
{
    public class OnSettingsChangedEvent : ASignalREvent
    {
        public OnSettingsChangedEvent(int id, string newVal)
        {
            Id = id;
            // Enum.GetName returns null when id matches no SettingsKey member, so Name can be
            // null.
            Name = System.Enum.GetName(typeof(SettingsKey), id);
            NewValue = newVal;
        }
        public override EventType EventType => EventType.SettingsValueChanged;
        public int Id { get; }
        public string Name { get; }
        public string NewValue { get; }
    }
}
