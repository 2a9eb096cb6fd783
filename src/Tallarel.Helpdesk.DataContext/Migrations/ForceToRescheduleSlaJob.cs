/*
 * Removes the cache entry with Id 'QuartzReschedule' from the default schema. Down restores
 * nothing.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ForceToRescheduleSlaJob : DbMigration
    {
        public override void Up()
        {
            Sql($"DELETE FROM {Config.DefaultSchema}.\"CacheEntries\" WHERE \"Id\" = 'QuartzReschedule'");
        }
        
        public override void Down()
        {
        }
    }
}
