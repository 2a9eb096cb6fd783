namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimelineTriggersUpdatedToIncludeIconHash : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimelineTriggersUpdatedToIncludeIconHash));
        
        string IMigrationMetadata.Id
        {
            get { return "201907040849126_TimelineTriggersUpdatedToIncludeIconHash"; }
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
