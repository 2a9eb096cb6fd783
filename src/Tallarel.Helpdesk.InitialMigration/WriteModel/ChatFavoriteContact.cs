/*
 * Pairs a user with one of their favorite users, both given by integer id.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class ChatFavoriteContact
	{
		public int FavoriteUserId { get; set; }

		public Guid Id { get; set; }

		public int UserId { get; set; }
	}
}
