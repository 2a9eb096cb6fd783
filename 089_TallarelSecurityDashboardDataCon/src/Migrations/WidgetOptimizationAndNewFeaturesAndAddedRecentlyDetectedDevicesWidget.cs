namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class WidgetOptimizationAndNewFeaturesAndAddedRecentlyDetectedDevicesWidget : DbMigration
    {
        public override void Up()
        {
            // Existing rows get null here. Only EventsViewerWidget rows are filled by the update
            // further down.
            AddColumn("securitydashboard.Widgets", "EventImportance", c => c.String());
            // Moves the old values aside under a "1" suffix, so the original names can come back
            // as new columns with new types.
            RenameColumn("securitydashboard.Widgets", "DeviceTrustLevel", "DeviceTrustLevel1");
            RenameColumn("securitydashboard.Widgets", "DeviceType", "DeviceType1");
            // Because the column is non-nullable, existing rows get 0. The update below sets it
            // again only for one widget kind.
            AddColumn("securitydashboard.Widgets", "DeviceTrustLevel", c => c.Int(nullable: false));
            AddColumn("securitydashboard.Widgets", "DeviceType", c => c.String());
            // Quoted identifiers keep the exact casing of the names. Widget kinds other than
            // RecentFileOperationsWidget keep 0 and null.
            Sql(@"UPDATE securitydashboard.""Widgets"" 
                SET ""DeviceTrustLevel""=0 , 
                ""DeviceType""='HardDisk,UsbStorage,Storage,VirtualVolume,Floppy,OpticalDrive,SecureDigital,Other' 
                WHERE ""Discriminator""='RecentFileOperationsWidget';
                ");
            Sql(@"UPDATE securitydashboard.""Widgets"" 
                SET ""EventImportance""='Critical,Important,Normal,Low'
                WHERE ""Discriminator""='EventsViewerWidget';
                ");
            // Non-nullable, so every existing widget row starts with 0.
            AddColumn("securitydashboard.Widgets", "MapId5", c => c.Int(nullable: false));
            AddColumn("securitydashboard.Widgets", "MapId6", c => c.Int(nullable: false));

        }
        
        public override void Down()
        {            
        }
    }
}
