/*
 * Knowledge base article as written to the target model: a Guid key plus an integer DisplayId, a
 * category link, an optional cover, a status, and the last update user and date.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Article
	{
		public Guid CategoryId { get; set; }

		public string Content { get; set; }

		public Guid? CoverId { get; set; }

		public DateTime CreationDate { get; set; }

		public int DisplayId { get; set; }

		public Guid Id { get; set; }

		public DateTime LastUpdateDate { get; set; }

		public int LastUpdateUserId { get; set; }

		public ArticleStatus Status { get; set; }

		public string Title { get; set; }

		public int ViewCount { get; set; }
	}
}
