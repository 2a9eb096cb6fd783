namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class TimeResolveTypeAddedToWidgetTableForUpcomingSLAMetricWarningSupport : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimeResolveTypeAddedToWidgetTableForUpcomingSLAMetricWarningSupport));

        string IMigrationMetadata.Id
        {
            get { return "202109061342015_TimeResolveTypeAddedToWidgetTableForUpcomingSLAMetricWarningSupport"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
