/*
 * Maps EmailStamp with a non-unique IX_MessageId index on MessageId and with two optional
 * references, From and To, neither of which has a navigation back.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp
{
    public class EmailStampConfiguration : EntityTypeConfiguration<EmailStamp>
    {
        public EmailStampConfiguration()
        {
            Property(e => e.MessageId)
                .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("IX_MessageId")));

            // Optional but cascading: a stamp may lack From or To, yet deleting the entity it
            // references deletes the stamp.
            HasOptional(s => s.From).WithMany().WillCascadeOnDelete();
            HasOptional(s => s.To).WithMany().WillCascadeOnDelete();
        }
    }
}
