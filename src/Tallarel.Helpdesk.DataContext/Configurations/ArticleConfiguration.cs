/*
 * Configures how articles map to the database: a store-generated display number, two optional
 * cover files, image and attachment files that are deleted with their article, a required category
 * and last editor, and an indexed deleted flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class ArticleConfiguration : EntityTypeConfiguration<Article>
    {
        public ArticleConfiguration()
        {
            // The database assigns DisplayId on insert, so any value set in code is not what gets
            // stored.
            Property(article => article.DisplayId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The article holds the foreign key to each cover file; deleting a cover file is not
            // cascaded to the article.
            HasOptional(article => article.Cover).WithOptionalDependent().WillCascadeOnDelete(false);
            HasOptional(article => article.OriginalCover).WithOptionalDependent().WillCascadeOnDelete(false);

            // Images and attachments keep their article key in the file table under these named
            // columns; deleting an article deletes those file rows.
            HasMany(article => article.Images).WithOptional(x => x.ArticleImage)
                .Map(x => { x.MapKey("Article_Image_Id"); }).WillCascadeOnDelete();
            HasMany(article => article.Attachments).WithOptional(x => x.ArticleAttachment)
                .Map(x => { x.MapKey("Article_Attachment_Id"); }).WillCascadeOnDelete();

            // Cascade is off, so deleting a category or user is not propagated to the articles
            // that reference it.
            HasRequired<Category>(article => article.Category).WithMany().WillCascadeOnDelete(false);
            HasRequired<User>(article => article.LastUpdateUser).WithMany().WillCascadeOnDelete(false);

            // Adds a database index named IX_DELETED on the Deleted column.
            Property(e => e.Deleted)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute("IX_DELETED")));
        }
    }
}
