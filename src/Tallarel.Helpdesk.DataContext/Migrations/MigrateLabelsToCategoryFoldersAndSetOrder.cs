namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class MigrateLabelsToCategoryFoldersAndSetOrder : DbMigration, IMigrationMetadata
    {
        internal const string InsertCategoryFolderFromLabel = @"
            INSERT INTO helpdesk.""CategoryFolders""
            SELECT lab.""Id"", lab.""Name"", lab.""Deleted"", row_number() OVER (ORDER BY lab.""Name"") - 1 as rnum, null
            FROM helpdesk.""Labels"" as lab
            ORDER BY lab.""Name""
        ";

        internal readonly string SetCategoryOrderWithLabel = @"
            UPDATE helpdesk.""Categories"" AS cat
            SET ""Order"" = tmp.Rnum
            FROM
                (SELECT  ""Id"", row_number() OVER (PARTITION BY ""Label_Id"" ORDER BY ""Label_Id"", ""Name"") - 1 as Rnum
                FROM helpdesk.""Categories""
                WHERE ""Deleted"" = false
            ORDER BY ""Label_Id"") AS tmp
            WHERE tmp.""Id"" = cat.""Id""
        ";

        internal readonly string SetCategoryOrderWithOutLabel = @"
            WITH max_order AS(
		        SELECT COALESCE(MAX(""Order""), -1)
                FROM helpdesk.""CategoryFolders""
            )

            UPDATE helpdesk.""Categories"" AS cat
            SET ""Order"" = tmp.Rnum
                FROM
                (SELECT  ""Id"", row_number() OVER (ORDER BY ""Label_Id"", ""Name"") + (SELECT * FROM max_order)  as Rnum
                FROM helpdesk.""Categories""
            WHERE ""Deleted"" = false AND
                ""Label_Id"" is null
            ORDER BY ""Label_Id"") AS tmp
            WHERE tmp.""Id"" = cat.""Id""
        ";

        internal readonly string CategoryFolderSetCategoriesToCategoryFolders = @"
            UPDATE helpdesk.""Categories""
            SET ""CategoryFolder_Id"" = ""Label_Id""
            WHERE ""Deleted"" = false
        ";

        internal readonly string UnSetCategoryOrder = @"
            UPDATE helpdesk.""Categories"" AS cat
            SET ""Order"" = 0
        ";

        internal readonly string CategoryFolderSetCategoriesToNull = @"
            UPDATE helpdesk.""Categories""
            SET ""CategoryFolder_Id"" = null
            WHERE ""Deleted"" = false
        ";

        internal readonly string RemoveEverythingFromCategoryFolder = @"
            DELETE FROM helpdesk.""CategoryFolders"";
        ";

        private readonly ResourceManager Resources = new ResourceManager(typeof(MigrateLabelsToCategoryFoldersAndSetOrder));

        public override void Up()
        {
            Sql(InsertCategoryFolderFromLabel);
            Sql(SetCategoryOrderWithLabel);
            Sql(SetCategoryOrderWithOutLabel);
            Sql(CategoryFolderSetCategoriesToCategoryFolders);
        }

        public override void Down()
        {
            Sql(CategoryFolderSetCategoriesToNull);
            Sql(UnSetCategoryOrder);
            Sql(RemoveEverythingFromCategoryFolder);
        }

        string IMigrationMetadata.Id
        {
            get { return "201907230939378_MigrateLabelsToCategoryFoldersAndSetOrder"; }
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
