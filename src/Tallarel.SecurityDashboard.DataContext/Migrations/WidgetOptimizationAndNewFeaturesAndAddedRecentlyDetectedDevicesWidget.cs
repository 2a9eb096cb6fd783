/*
 * Extends the shared Widgets table. It adds EventImportance, MapId5 and MapId6. It moves the
 * existing DeviceTrustLevel and DeviceType columns under names ending in 1 and adds fresh columns
 * with the old names. It then fills defaults for two widget kinds, chosen by the Discriminator
 * column.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class WidgetOptimizationAndNewFeaturesAndAddedRecentlyDetectedDevicesWidget : DbMigration
    {
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "EventImportance", c => c.String());
            // Renaming first frees the names, so the new columns can be added while the old data
            // stays in the renamed ones.
            RenameColumn("securitydashboard.Widgets", "DeviceTrustLevel", "DeviceTrustLevel1");
            RenameColumn("securitydashboard.Widgets", "DeviceType", "DeviceType1");
            // Widget kinds share the table, so the column is nullable; the update below sets it
            // for the one widget kind that has it.
            AddColumn("securitydashboard.Widgets", "DeviceTrustLevel", c => c.Int());
            AddColumn("securitydashboard.Widgets", "DeviceType", c => c.String());
            Sql(@"UPDATE securitydashboard.""Widgets"" 
                SET ""DeviceTrustLevel""=0 , 
                ""DeviceType""='HardDisk,UsbStorage,Storage,VirtualVolume,Floppy,OpticalDrive,SecureDigital,Other' 
                WHERE ""Discriminator""='RecentFileOperationsWidget';
                ");
            // Only EventsViewerWidget rows get the comma-separated importance list. Other rows
            // keep EventImportance as null.
            Sql(@"UPDATE securitydashboard.""Widgets"" 
                SET ""EventImportance""='Critical,Important,Normal,Low'
                WHERE ""Discriminator""='EventsViewerWidget';
                ");
            AddColumn("securitydashboard.Widgets", "MapId5", c => c.Int());
            AddColumn("securitydashboard.Widgets", "MapId6", c => c.Int());

        }
        
        public override void Down()
        {            
        }
    }
}
