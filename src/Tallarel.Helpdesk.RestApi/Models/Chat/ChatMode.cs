/*
 * Four chat mode values: Full, OnlySupport, OnlyRooms and Off.
 */
namespace Tallarel.Helpdesk.RestApi.Models.Chat
{
	public enum ChatMode
	{
		Full,
		OnlySupport,
		OnlyRooms,
		Off
	}
}
