/*
 * Up and Down issue no operations; applying this migration only records it in the migration
 * history.
 */
using System.Data.Entity.Migrations;
    
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class ThumbnailPhotoHash : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
