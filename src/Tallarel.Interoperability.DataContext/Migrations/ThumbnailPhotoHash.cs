namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class ThumbnailPhotoHash : DbMigration
    {
        public override void Up()
        {
            AddColumn("interoperability.Users", "ThumbnailPhotoHash", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("interoperability.Users", "ThumbnailPhotoHash");
        }
    }
}
