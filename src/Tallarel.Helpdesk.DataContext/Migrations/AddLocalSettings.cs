/*
 * Creates the helpdesk LocalSettings table, where each row holds an integer key, a type name, a
 * read-only flag and a string value; downgrade drops the table with all its rows.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddLocalSettings : DbMigration
    {
        public override void Up()
        {
            // Id is the primary key, so each key appears at most once; Type and Value may be null.
            CreateTable(
                "helpdesk.LocalSettings",
                c => new
                    {
                        Id = c.Int(nullable: false, defaultValue: 0),
                        Type = c.String(),
                        IsReadOnly = c.Boolean(nullable: false, defaultValue: false),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropTable("helpdesk.LocalSettings");
        }
    }
}
