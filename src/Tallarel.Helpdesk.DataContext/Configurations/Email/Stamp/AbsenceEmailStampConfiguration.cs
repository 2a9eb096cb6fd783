/*
 * Adds a non-unique database index named IX_AbsenceId on AbsenceEmailStamp.AbsenceId, so stamps
 * can be looked up by absence through that index; all other mapping follows conventions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp
{
    public class AbsenceEmailStampConfiguration : EntityTypeConfiguration<AbsenceEmailStamp>
    {
        public AbsenceEmailStampConfiguration()
        {
            Property(e => e.AbsenceId)
                .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("IX_AbsenceId")));
        }
    }
}
