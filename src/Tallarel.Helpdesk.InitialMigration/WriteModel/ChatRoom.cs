/*
 * Chat room keyed by an integer id, whose members are read-model rows and not write-model users.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.ReadModel;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class ChatRoom
	{
		public int Id { get; set; }

		public IEnumerable<HdChatRoomMember> Members { get; set; }
	}
}
