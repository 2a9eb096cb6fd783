/*
 * Maps a stored file to the owners that may hold it, each through its own nullable key column, and
 * to its required content row. All of these links cascade on delete, so removing an owner also
 * removes the files attached to it.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class FileConfiguration : EntityTypeConfiguration<File>
    {
        public FileConfiguration()
        {
            HasOptional(file => file.Ticket)
               .WithMany(g => g.Attachments)
               .Map(m => { m.MapKey("Ticket_Id"); })
               .WillCascadeOnDelete(true);

            HasOptional(file => file.ArticleAttachment)
               .WithMany(g => g.Attachments)
               .Map(x => { x.MapKey("Article_Attachment_Id"); })
               .WillCascadeOnDelete(true);

            HasOptional(file => file.ArticleImage)
               .WithMany(g => g.Images)
               .Map(x => { x.MapKey("Article_Image_Id"); })
               .WillCascadeOnDelete(true);

            // A file may point at another file through TargetFileId; deleting the target also
            // deletes every file that references it.
            HasOptional(file => file.TargetFile)
               .WithMany(g => g.References)
               .HasForeignKey(x => x.TargetFileId)
               .WillCascadeOnDelete(true);

            HasOptional(file => file.TicketCommentAddedEvent)
              .WithMany(g => g.Attachments)
              .Map(x => { x.MapKey("TicketCommentAddedEvent_Id"); })
              .WillCascadeOnDelete(true);

            HasOptional(file => file.PrivateMessage)
              .WithMany(g => g.Attachments)
              .Map(m => { m.MapKey("PrivateMessage_Id"); })
              .WillCascadeOnDelete(true);

            HasOptional(file => file.RoomMessage)
              .WithMany(g => g.Attachments)
              .Map(m => { m.MapKey("RoomMessage_Id"); })
              .WillCascadeOnDelete(true);

            // One-to-one with File as the dependent: the file's key refers to its content row's
            // key, and deleting that content row deletes the file.
            HasRequired(file => file.Content)
               .WithRequiredDependent()
               .WillCascadeOnDelete(true);
        }
    }
}
