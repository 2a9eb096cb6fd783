/*
 * Configures category folders as a tree: each folder may have a parent and holds child folders and
 * categories. Names, deleted flags and order are non-null.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class CategoryFolderConfiguration : EntityTypeConfiguration<CategoryFolder>
    {
        public CategoryFolderConfiguration()
        {
            HasKey(categoryFolder => categoryFolder.Id);
            // The database does not generate the key, so each folder must be given a unique Id
            // before it is inserted.
            Property(categoryFolder => categoryFolder.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(categoryFolder => categoryFolder.Name).IsRequired();
            Property(categoryFolder => categoryFolder.Deleted).IsRequired();
            Property(categoryFolder => categoryFolder.Order).IsRequired();
            // The parent key is stored in Parent_Id; with cascade off, deleting a folder does not
            // delete its child folders in the database.
            HasOptional(d => d.Parent)
                .WithMany(p => p.CategoryFolders)
                .Map(d => { d.MapKey("Parent_Id"); })
                .WillCascadeOnDelete(false);
            HasMany(categoryFolder => categoryFolder.Categories)
                .WithOptional(category => category.CategoryFolder);
        }
    }
}
