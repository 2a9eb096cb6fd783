namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ChangedArgumentInAssigneViewFromSingleUserToCollection : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChangedArgumentInAssigneViewFromSingleUserToCollection));
        
        public override void Up()
        {
            Sql(@"CREATE TABLE helpdesk.""ViewConditions_TMP"" (LIKE helpdesk.""ViewConditions"" INCLUDING ALL);");
            Sql(@"INSERT INTO helpdesk.""ViewConditions_TMP"" SELECT * FROM helpdesk.""ViewConditions"";");
            DropForeignKey("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", "helpdesk.Users");
            DropIndex("helpdesk.ViewConditions", "IX_Argument_Id");
            DropColumn("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", c => c.Int());
            CreateIndex("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", name: "IX_Argument_Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", "helpdesk.Users", "Id", cascadeDelete: false);
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201706220644032_ChangedArgumentInAssigneViewFromSingleUserToCollection"; }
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
