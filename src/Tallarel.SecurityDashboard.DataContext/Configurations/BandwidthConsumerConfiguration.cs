/*
 * Maps BandwidthConsumer rows from a view, one row per id. Each row points to a required User and
 * carries a device's name and IP address, plus inbound and outbound traffic counts.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class BandwidthConsumerConfiguration : EntityTypeConfiguration<BandwidthConsumer>
    {
        public BandwidthConsumerConfiguration()
        {
            ToTable("public.view_sd_bandwidth_consumers");

            HasKey(d => d.Id);
            Property(d => d.Id).HasColumnName("id");
            // The user link goes through the user_id column, which no property on the entity
            // exposes.
            HasRequired(d => d.User).WithMany().Map(m => m.MapKey("user_id"));
            Property(d => d.DeviceName).HasColumnName("device_name");
            Property(d => d.DeviceIp).HasColumnName("device_ip");

            // Traffic is split four ways: internet versus LAN, each in and out.
            Property(d => d.InternetIn).HasColumnName("internet_in");
            Property(d => d.InternetOut).HasColumnName("internet_out");
            Property(d => d.LanIn).HasColumnName("lan_in");
            Property(d => d.LanOut).HasColumnName("lan_out");
        }
    }
}
