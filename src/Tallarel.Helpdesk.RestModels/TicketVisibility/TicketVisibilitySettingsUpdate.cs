/*
 * Update for one visibility setting; its Id is JsonIgnored and must be set in code.
 */
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class TicketVisibilitySettingsUpdate : VisibilitySettingsUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }
    }
}
