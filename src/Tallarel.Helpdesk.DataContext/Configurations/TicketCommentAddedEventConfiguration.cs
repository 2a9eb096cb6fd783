/*
 * Gives a comment event optional, cascade-deleted attachments and required article links keyed by
 * CommentId and deleted with the comment. A link's key is the article and comment id pair, so a
 * comment can link to a given article at most once.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    class TicketCommentAddedEventConfiguration : EntityTypeConfiguration<TicketCommentAddedEvent>
    {
        public TicketCommentAddedEventConfiguration()
        {
            HasMany(comment => comment.Attachments).WithOptional().WillCascadeOnDelete();

            HasMany(comment => comment.Articles).WithRequired().HasForeignKey(ca => ca.CommentId).WillCascadeOnDelete();
        }
    }

    public class CommentArticleConfiguration : EntityTypeConfiguration<CommentArticleLink>
    {
        public CommentArticleConfiguration()
        {
            HasKey(a => new {a.ArticleId, a.CommentId});
        }
    }
}
