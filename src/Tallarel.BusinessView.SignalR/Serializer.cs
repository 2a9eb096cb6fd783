/*
 * Turns events into JSON text for clients, with enum values written by name rather than number.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.SignalR.SignalREvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Tallarel.BusinessView.SignalR
{
    public class Serializer
    {
        /// <summary>
        /// Shared by every instance because it never changes; the StringEnumConverter makes
        /// EventType serialize as "SettingsValueChanged" instead of 1.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings() { 
            Converters = new List<JsonConverter> { new StringEnumConverter() } 
        };


        public string Serialize(ASignalREvent signalREvent)
        {
            return JsonConvert.SerializeObject(signalREvent, Settings);
        }

    }
}
