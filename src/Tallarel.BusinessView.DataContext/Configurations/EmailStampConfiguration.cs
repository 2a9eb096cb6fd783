/*
 * Fluent mapping for EmailStamp with two optional references, From and To, neither having a
 * navigation collection back, and a non-unique index on MessageId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Email;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class EmailStampConfiguration : EntityTypeConfiguration<EmailStamp>
	{
		public EmailStampConfiguration()
		{
			// With cascade on delete, deleting the referenced row also deletes every stamp
			// pointing to it; the To relation below behaves the same way.
			HasOptional(s => s.From)
				.WithMany()
				.WillCascadeOnDelete();

			HasOptional(s => s.To)
				.WithMany()
				.WillCascadeOnDelete();

			Property(e => e.MessageId)
			 .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("IX_MessageId")));
		}
	}
}
