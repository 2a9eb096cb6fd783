/*
 * Maps each thumbnail to the original file it requires and lists it in that file's Thumbnails, so
 * deleting a file also deletes its thumbnails.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.DataContext.Configurations;

internal class FileThumbnailConfiguration : EntityTypeConfiguration<Thumbnail>
{
    public FileThumbnailConfiguration()
    {
        HasRequired(thumbnail => thumbnail.OriginalFile).WithMany(f => f.Thumbnails).WillCascadeOnDelete();
    }
}
