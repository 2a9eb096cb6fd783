/*
 * Creates one collation per supported culture in the configured default schema when migrating up,
 * and drops the same collations when migrating down. Both directions walk the list from
 * GetAllCultures, so a new culture must be added there and, for Up, to the locale map.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Collections.Generic;
    using System.Data.Entity.Migrations;
    using Tallarel.nVision.Web.DomainCore;

    public partial class AddCollation : DbMigration
    {
        /// <summary>
        /// Gives the locale that CREATE COLLATION uses for each culture; a culture yielded by
        /// GetAllCultures but missing here makes Up throw at the indexer lookup.
        /// </summary>
        readonly Dictionary<Culture, string> _culturePgNameMapping = new Dictionary<Culture, string>
        {
            {Culture.Pl, "Polish_Poland"},
            {Culture.De, "German_Germany"},
            {Culture.En, "English_United States"},
            {Culture.Es, "Spanish_Spain"}
        };

        public override void Up()
        {
            foreach (var culture in GetAllCultures())
            {
                var pgLocaleName = _culturePgNameMapping[culture];
                // The collation is named after the enum member. For example, Culture.Pl creates
                // collation "Pl" with LOCALE 'Polish_Poland'. That locale must exist on the
                // database server.
                var command = string.Format(
                    "CREATE COLLATION \"{0}\".\"{1}\" (LOCALE='{2}');",
                    Config.DefaultSchema,
                    culture,
                    pgLocaleName);

                Sql(command);
            }
        }
        
        public override void Down()
        {
            // Down needs no locale, only the name Up gave each collation, so it undoes Up as long
            // as both read the same list.
            foreach (var culture in GetAllCultures())
            {
                var command = string.Format(
                    "DROP COLLATION \"{0}\".\"{1}\";",
                    Config.DefaultSchema,
                    culture);

                Sql(command);
            }
        }

        IEnumerable<Culture> GetAllCultures()
        {
            yield return Culture.Pl;
            yield return Culture.Es;
            yield return Culture.De;
            yield return Culture.En;
        }
    }
}
