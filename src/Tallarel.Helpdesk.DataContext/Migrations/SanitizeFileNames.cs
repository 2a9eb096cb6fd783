/*
 * Replaces every plus, percent, ampersand and hash in stored file names with an underscore;
 * downgrade cannot undo it.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class SanitizeFileNames : DbMigration
    {
        public override void Up()
        {
            // The 'g' flag replaces all matches, so "a+b#c.txt" becomes "a_b_c.txt".
            Sql(@"
                UPDATE ""helpdesk"".""Files"" SET ""Name"" = regexp_replace(""Name"", '[+%&#]', '_', 'g');
            ");
        }
        
        public override void Down()
        {
        }
    }
}
