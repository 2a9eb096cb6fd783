/*
 * Up adds a PostgreSQL jsonb column UserSettings to businessview.Users with raw SQL; Down removes
 * it through the builder, discarding stored settings.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddUserSettings : DbMigration
    {
        public override void Up()
        {
            Sql("ALTER TABLE businessview.\"Users\" ADD COLUMN \"UserSettings\" jsonb;");
        }
        
        public override void Down()
        {
            DropColumn("businessview.Users", "UserSettings");
        }
    }
}
