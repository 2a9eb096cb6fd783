namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class TicketRelatedDeviceDepartmentViewCondition : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketRelatedDeviceDepartmentViewCondition));
        
        string IMigrationMetadata.Id
        {
            get { return "202505081346457_TicketRelatedDeviceDepartmentViewCondition"; }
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
