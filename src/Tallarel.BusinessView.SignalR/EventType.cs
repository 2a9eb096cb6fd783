/*
 * Event kinds whose names also serve as default subscription group names and as serialized
 * strings.
 */
namespace Tallarel.BusinessView.SignalR
{
    public enum EventType
    {
        Default,

        SettingsValueChanged,
        ProductivitySuggestionUpdated
    }

}
