/*
 * Turns an event into the JSON string pushed to clients, with one static Json.NET settings object
 * shared by every call.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Tallarel.Helpdesk.SignalR
{
	public class Serializer
	{
		/// <summary>
		/// Enums are written as their names rather than numbers, and a reference loop in an event
		/// is skipped instead of throwing.
		/// </summary>
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			Converters = new List<JsonConverter>
			{
				new StringEnumConverter {}
			}
		};

		public string Serialize(ASignalREvent signalREvent)
		{
			return JsonConvert.SerializeObject(signalREvent, Settings);
		}
	}
}
