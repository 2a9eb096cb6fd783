/*
 * Holds one legacy knowledge article: its content and topic, status, author and last-modifier user
 * ids, and an optional category, version and visit count.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdArticle
    {
        public HdArticleStatusEnum ArticleStatus { get; set; }

        public int AuthorHdUserId { get; set; }

        public int? CategoryId { get; set; }

        public string Content { get; set; }

        public int HdArticleId { get; set; }

        public int LastModificationHdUserId { get; set; }

        public string Topic { get; set; }

        public int? Version { get; set; }

        public int? VisitsCount { get; set; }
    }
}
