namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class FixAdditionalFormulaTicketAssigmentCategoryRemoved : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixAdditionalFormulaTicketAssigmentCategoryRemoved));
        
        string IMigrationMetadata.Id
        {
            get { return "202012041236022_FixAdditionalFormulaTicketAssigmentCategoryRemoved"; }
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
            Sql(@"
                DELETE FROM helpdesk.""TicketAssignmentConditions""
                    WHERE ""Id"" in (
                        SELECT ctac.""Id""
                    FROM (
                        SELECT ""Id"", ROW_NUMBER() OVER(PARTITION  BY ""TicketAssignment_Id"") as counter
                        FROM helpdesk.""TicketAssignmentConditions""
                    WHERE ""Discriminator"" = 'CategoryTicketAssignmentCondition') as ctac
                        WHERE ctac.counter != 1)
            ", false);
        }
        
        public override void Down()
        {
        }
    }
}
