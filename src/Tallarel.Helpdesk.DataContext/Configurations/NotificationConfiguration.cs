/*
 * Entity Framework mapping for notifications: each needs a recipient, and two composite indexes
 * both lead with RecipientId.
 */
using Tallarel.Helpdesk.DomainModel.Notifications;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class NotificationConfiguration : EntityTypeConfiguration<Notification>
    {
        public NotificationConfiguration()
        {
            // A required recipient makes RecipientId non-nullable, so a notification cannot be
            // saved without one.
            HasRequired(n => n.Recipient);

            // RecipientId is column 1 in both indexes, so one recipient's rows sit together in
            // each of them.
            Property(n => n.RecipientId)
                .HasColumnAnnotation("Index", new IndexAnnotation(new[] {
                    new IndexAttribute("IX_RecipientId_CreationDate", 1),
                    new IndexAttribute("IX_RecipientId_IsRead", 1) }));

            // CreationDate is column 2 of IX_RecipientId_CreationDate, so one recipient's
            // notifications are ordered by date within it.
            Property(n => n.CreationDate)
                .HasColumnAnnotation("Index", new IndexAnnotation(
                    new IndexAttribute("IX_RecipientId_CreationDate", 2)));

            // IsRead is column 2 of IX_RecipientId_IsRead, so the index finds one recipient's read
            // or unread notifications.
            Property(n => n.IsRead)
                .HasColumnAnnotation("Index", new IndexAnnotation(
                    new IndexAttribute("IX_RecipientId_IsRead", 2)));
        }
    }
}
