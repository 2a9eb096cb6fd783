/*
 * Replaces the single Users column that linked users to add-watcher actions with a many-to-many
 * link table, and carries existing links across. Up drops the column's foreign key and index,
 * builds the table, copies the rows, then drops the column. Down recreates the column with its
 * index and key and drops the table.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FixWatchersMapping : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index must be removed before the column they cover can be
            // dropped at the end of Up.
            DropForeignKey("helpdesk.Users", "AddTicketWatcherAction_Id", "helpdesk.Actions");
            DropIndex("helpdesk.Users", new[] { "AddTicketWatcherAction_Id" });
            // With the pair as primary key, an action lists a user at most once, while a user can
            // now belong to many actions.
            CreateTable(
                "helpdesk.AddTicketWatcherActionUsers",
                c => new
                    {
                        AddTicketWatcherAction_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => new { t.AddTicketWatcherAction_Id, t.User_Id })
                .ForeignKey("helpdesk.Actions", t => t.AddTicketWatcherAction_Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id)
                .Index(t => t.AddTicketWatcherAction_Id)
                .Index(t => t.User_Id);
            
            // Existing links in this column are copied into the new table before it is dropped.
            Sql(@"INSERT INTO helpdesk.""AddTicketWatcherActionUsers"" (""AddTicketWatcherAction_Id"", ""User_Id"") SELECT ""AddTicketWatcherAction_Id"", ""Id"" FROM helpdesk.""Users"" WHERE ""AddTicketWatcherAction_Id"" IS NOT NULL");
            DropColumn("helpdesk.Users", "AddTicketWatcherAction_Id");
        }
        
        public override void Down()
        {
            // The column comes back nullable, so existing user rows need no value for it; its
            // index and foreign key are restored only after the link table is gone.
            AddColumn("helpdesk.Users", "AddTicketWatcherAction_Id", c => c.Guid());
            DropForeignKey("helpdesk.AddTicketWatcherActionUsers", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.AddTicketWatcherActionUsers", "AddTicketWatcherAction_Id", "helpdesk.Actions");
            DropIndex("helpdesk.AddTicketWatcherActionUsers", new[] { "User_Id" });
            DropIndex("helpdesk.AddTicketWatcherActionUsers", new[] { "AddTicketWatcherAction_Id" });
            DropTable("helpdesk.AddTicketWatcherActionUsers");
            CreateIndex("helpdesk.Users", "AddTicketWatcherAction_Id");
            AddForeignKey("helpdesk.Users", "AddTicketWatcherAction_Id", "helpdesk.Actions", "Id");
        }
    }
}
