namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DeleteCachedSlaInClosedTicketsAssigneesAndSlaCourseAssigneesReports : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"DELETE FROM helpdesk.""Reports"" WHERE ""ReportType"" IN (22,28)");
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201911071202536_DeleteCachedSlaInClosedTicketsAssigneesAndSlaCourseAssigneesReports"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DeleteCachedSlaInClosedTicketsAssigneesAndSlaCourseAssigneesReports));
    }
}
