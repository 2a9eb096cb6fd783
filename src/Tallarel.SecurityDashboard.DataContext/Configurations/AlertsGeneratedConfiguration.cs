/*
 * Maps the AlertsGenerated entity onto a database view of generated alerts. Each property is bound
 * to a snake_case column, and each alert is tied to exactly one Device through the device_id
 * column.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class AlertsGeneratedConfiguration : EntityTypeConfiguration<AlertsGenerated>
    {
        public AlertsGeneratedConfiguration()
        {
            ToTable("public.view_sd_alerts_generated");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("id");
            Property(d => d.Description).HasColumnName("description");
            // device_id stays a hidden key with no property on the entity, and WithMany() adds no
            // alert collection to Device.
            HasRequired(d => d.Device).WithMany().Map(m => m.MapKey("device_id"));
            Property(d => d.Importance).HasColumnName("importance");
            Property(d => d.Status).HasColumnName("status");
            Property(d => d.StartTime).HasColumnName("start_time");
            Property(d => d.EndTime).HasColumnName("end_time");
        }
    }
}
