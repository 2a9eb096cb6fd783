/*
 * Maps PrintsOutSummary onto the view public.view_sd_printouts_summary, with a key, a required
 * user and a page total.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class PrintsOutSummaryConfiguration : EntityTypeConfiguration<PrintsOutSummary>
    {
        public PrintsOutSummaryConfiguration()
        {
            ToTable("public.view_sd_printouts_summary");

            HasKey(d => d.Id);
            Property(d => d.Id)
                .HasColumnName("id");

            // The user is required and linked through the hidden user_id column, with no
            // collection on User.
            HasRequired(d => d.User).WithMany().Map(m => m.MapKey("user_id"));
            Property(d => d.TotalPages).HasColumnName("total_pages");
        }
    }
}
