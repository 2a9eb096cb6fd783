/*
 * Stored file with its content bytes, declared length and type; the optional ArticleId and
 * TicketCommentAddedEventId attach it to an article or to a comment event.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class File
	{
		public Guid? ArticleId { get; set; }

		public byte[] ContentData { get; set; }

		public long ContentLength { get; set; }

		public string ContentType { get; set; }

		public Guid Id { get; set; }

		public string Name { get; set; }

		public Guid? TicketCommentAddedEventId { get; set; }
	}
}
