/*
 * Creates the helpdesk.Absences table in Up and removes it in Down. Each absence row links to
 * helpdesk.Users through two nullable foreign keys, one for the absent user and one for the
 * replacement user, and each key has its own index. Down removes both keys and both indexes before
 * it drops the table.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAbsences : DbMigration
    {
        public override void Up()
        {
            // Id, Since, Until, AutoReply and State are non-nullable and get default values.
            // Comment and both user links may be null, so a row can be stored without either user
            // set.
            CreateTable(
                "helpdesk.Absences",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        Since = c.DateTime(nullable: false, defaultValue: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified)),
                        Until = c.DateTime(nullable: false, defaultValue: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified)),
                        Comment = c.String(),
                        AutoReply = c.Int(nullable: false, defaultValue: 0),
                        State = c.Int(nullable: false, defaultValue: 0),
                        AbsentUser_Id = c.Guid(),
                        ReplacementUser_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.AbsentUser_Id)
                .ForeignKey("helpdesk.Users", t => t.ReplacementUser_Id)
                .Index(t => t.AbsentUser_Id)
                .Index(t => t.ReplacementUser_Id);
        }
        
        public override void Down()
        {
            // Up created these constraints, so Down takes them off in reverse before the table
            // itself is dropped.
            DropForeignKey("helpdesk.Absences", "ReplacementUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Absences", "AbsentUser_Id", "helpdesk.Users");
            DropIndex("helpdesk.Absences", new[] { "ReplacementUser_Id" });
            DropIndex("helpdesk.Absences", new[] { "AbsentUser_Id" });
            DropTable("helpdesk.Absences");
        }
    }
}
