/*
 * Direct chat message between two integer user ids; the constructor assigns a new Id, though the
 * public setter lets it be replaced.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class ChatPrivateMessage
	{
		public ChatPrivateMessage()
		{
			Id = Guid.NewGuid();
		}

		public string Content { get; set; }

		public DateTime CreationDate { get; set; }

		public Guid Id { get; set; }

		public bool IsRead { get; set; }

		public int ReceiverId { get; set; }

		public int SenderId { get; set; }
	}
}
