/*
 * Holds the requested creation-date direction for room events, and the TypeConverter lets it be
 * built from JSON.
 */
using System.ComponentModel;
using Tallarel.Core.Domain.Helper;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Ordering
{
	[TypeConverter(typeof(GenericFromJsonConverter<RoomEventOrderParams>))]
	public class RoomEventOrderParams
	{
		public OrderDirection CreationDate { get; set; }
	}
}
