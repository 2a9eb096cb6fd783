/*
 * Drops the Deleted flag from Files; Down adds it back as a required boolean, so its earlier
 * values are lost.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class RemoveSoftDeleteFromFile : DbMigration
    {
        public override void Up()
        {
            DropColumn("helpdesk.Files", "Deleted");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.Files", "Deleted", c => c.Boolean(nullable: false));
        }
    }
}
