/*
 * Maps the FreeWorkDay entity for Entity Framework: Id is the primary key, and StartDate and
 * EndDate each get their own named, non-unique single-column index.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    /// <summary>
    /// Provides configuration for FreeWorkDay entity
    /// </summary>
    public class FreeWorkDaysConfiguration : EntityTypeConfiguration<FreeWorkDay>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeWorkDaysConfiguration"/> class.
        /// </summary>
        public FreeWorkDaysConfiguration()
        {
            HasKey(fwd => fwd.Id);

            // Two separate indexes rather than one composite index, so a filter on either date
            // alone can still seek on an index.
            Property(fwd => fwd.StartDate)
                .HasColumnAnnotation("Index",
                 new IndexAnnotation(new IndexAttribute("IX_SingleFreeWorkDayStart")));

            Property(fwd => fwd.EndDate)
                .HasColumnAnnotation("Index",
                new IndexAnnotation(new IndexAttribute("IX_SingleFreeWorkDayEnd")));
        }
    }
}
