namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using nVision.Web.DomainCore;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddBgAndLtCollation : DbMigration, IMigrationMetadata
    {
        private readonly string _collationInsertQuery = @"
            DO
            $do$
            BEGIN
            IF NOT EXISTS (SELECT * FROM pg_collation where collname = '{1}') THEN
                CREATE COLLATION ""{0}"".""{1}"" (LOCALE='{2}');
            END IF;
            END;
            $do$";
        private readonly string _collationDropQuery = @"
            DO
            $do$
            BEGIN
            IF EXISTS (SELECT * FROM pg_collation where collname = '{1}') THEN
                DROP COLLATION ""{0}"".""{1}"";
            END IF;
            END;
            $do$";
        private readonly Dictionary<Culture, string> _culturePgNameMapping = new Dictionary<Culture, string>
        {
            { Culture.Bg, "Bulgarian_Bulgaria" },
            { Culture.Lt, "Lithuanian_Lithuania" },
            { Culture.Pt, "Portuguese_Brazil" },
        };

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddBgAndLtCollation));

        public override void Up()
        {
            foreach (var culture in GetAllCultures())
            {
                var pgCollationName = _culturePgNameMapping[culture];
                var createCollationQuery = string.Format(_collationInsertQuery, Config.DefaultSchema, culture, pgCollationName);
                Sql(createCollationQuery);
            }
        }

        public override void Down()
        {
            foreach (var culture in GetAllCultures())
            {
                var dropQuery = string.Format(_collationDropQuery, Config.DefaultSchema, culture);
                Sql(dropQuery);
            }
        }

        private IEnumerable<Culture> GetAllCultures()
        {
            yield return Culture.Bg;
            yield return Culture.Lt;
            yield return Culture.Pt;
        }

        string IMigrationMetadata.Id
        {
            get { return "202001141413395_AddBgAndLtCollation"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
