/*
 * Adds and removes the Settings table, which stores each setting's type and value as strings
 * alongside a read-only flag.
 */
using System;
using System.Data.Entity.Migrations;
namespace Tallarel.BusinessView.DataContext.Migrations
{
    public partial class SettingsAdded : DbMigration
    {
        public override void Up()
        {
            // Id is an int without identity, so each setting row must be inserted with an explicit
            // key.
            CreateTable(
                "businessview.Settings",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        IsReadOnly = c.Boolean(nullable: false),
                        Type = c.String(),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropTable("businessview.Settings");
        }
    }
}
