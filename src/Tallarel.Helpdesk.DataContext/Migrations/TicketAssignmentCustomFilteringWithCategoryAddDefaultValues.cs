using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketAssignmentCustomFilteringWithCategoryAddDefaultValues : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketAssignmentCustomFilteringWithCategoryAddDefaultValues));
        
        string IMigrationMetadata.Id
        {
            get { return "201704130725241_TicketAssignmentCustomFilteringWithCategoryAddDefaultValues"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {

        Sql(@"  UPDATE helpdesk.""Filters""
                        SET ""TicketAssignmentCategoryFilter_WithCategory"" = false
                     WHERE ""Category_Id1"" IS NULL 
                     AND ""Discriminator"" ='TicketAssignmentCategoryFilter'; 

                     UPDATE helpdesk.""Filters""
                        SET ""TicketAssignmentCategoryFilter_WithCategory"" = true
                     WHERE ""Category_Id1"" IS NOT NULL
                     AND ""Discriminator"" ='TicketAssignmentCategoryFilter';");
        }
        
        public override void Down()
        {
        }
    }
}
