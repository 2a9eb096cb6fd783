/*
 * Defines the first database schema as an Entity Framework 6 migration against PostgreSQL, in the
 * businessview schema. Up first enables the uuid-ossp extension and then creates seven tables:
 * catalogs of applications and websites, raw per-user activity rows, per-user activity units that
 * reference the catalogs, and users. Down reverses this by removing the foreign keys first, then
 * the named indexes, then the tables. The extension is left in place when Down runs.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreation : DbMigration
    {
        /// <summary>
        /// Because of IF NOT EXISTS, running this on a database that already has the extension
        /// succeeds without error.
        /// </summary>
        private const string TurnOnInternalGuidGenerator = "CREATE EXTENSION IF NOT EXISTS \"uuid-ossp\"";

        public override void Up()
        {
            // With suppressTransaction set, this statement runs outside the migration's
            // transaction, so a failure in a later CreateTable does not roll it back.
            Sql(TurnOnInternalGuidGenerator, suppressTransaction: true);

            // An application is identified by the combination of file name, product name and
            // company, each capped at 256 characters, and the unique index makes a second row with
            // the same triple fail on insert. CategoryId is nullable and has no foreign key.
            CreateTable(
                "businessview.Applications",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        OriginalFileName = c.String(nullable: false, maxLength: 256),
                        ProductName = c.String(nullable: false, maxLength: 256),
                        Company = c.String(nullable: false, maxLength: 256),
                        CategoryId = c.Int(),
                        FriendlyName = c.String(nullable: false),
                        Productivity = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => new {t.OriginalFileName, t.ProductName, t.Company}, unique: true,
                    name: "IDX_Application_OriginalFileName_ProductName_Company");

            // Raw application activity has no foreign keys or secondary indexes, and UserId is a
            // plain integer that is not tied to Users. Length is an interval stored with precision
            // 6 (microseconds), and Title may be null.
            CreateTable(
                "businessview.RawApplicationActivities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        OriginalFileName = c.String(nullable: false, maxLength: 256),
                        ProductName = c.String(nullable: false, maxLength: 256),
                        Company = c.String(nullable: false, maxLength: 256),
                        Length = c.Time(nullable: false, precision: 6),
                        StartOf = c.DateTime(nullable: false),
                        Title = c.String(),
                        UserId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);

            // Unlike the raw application table, Title is required here and capped at 1024
            // characters, while Company and ProductName are optional and unbounded.
            CreateTable(
                "businessview.RawWebsiteActivities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        OriginalFileName = c.String(nullable: false, maxLength: 256),
                        Title = c.String(nullable: false, maxLength: 1024),
                        Company = c.String(),
                        Host = c.String(nullable: false),
                        Length = c.Time(nullable: false, precision: 6),
                        ProductName = c.String(),
                        StartOf = c.DateTime(nullable: false),
                        UserId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);

            // Each unit must point at an existing Applications row. The composite index is not
            // unique, and its column order serves lookups that start from an application, then
            // narrow by user and start time. The separate StartOfUnit index serves queries
            // filtered on time alone.
            CreateTable(
                "businessview.UserApplicationActivityUnits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Application_Id = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                        StartOfUnit = c.DateTime(nullable: false),
                        Duration = c.Int(nullable: false),
                        Titles = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.Applications", t => t.Application_Id)
                .Index(t => new {t.Application_Id, t.UserId, t.StartOfUnit},
                    name: "IDX_UserApplicationActivityUnit_ApplicationId_UserId_StartOfUnit")
                .Index(t => t.StartOfUnit,
                    name: "IDX_UserApplicationActivityUnit_StartOfUnit");

            // Id is not an identity column, so every insert must supply the key explicitly.
            CreateTable(
                "businessview.Users",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        UserName = c.String(maxLength: 256),
                        Email = c.String(),
                        FullName = c.String(),
                        UserRole = c.Int(nullable: false),
                        Enabled = c.Boolean(nullable: false),
                        Activated = c.Boolean(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);

            // Each unit references both a website and the application it was seen in, and both
            // foreign keys are required. The non-unique composite index leads with Website_Id.
            CreateTable(
                "businessview.UserWebsiteActivityUnits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Website_Id = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                        StartOfUnit = c.DateTime(nullable: false),
                        Duration = c.Int(nullable: false),
                        Application_Id = c.Int(nullable: false),
                        Titles = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.Applications", t => t.Application_Id)
                .ForeignKey("businessview.Websites", t => t.Website_Id)
                .Index(t => new {t.Website_Id, t.UserId, t.StartOfUnit, t.Application_Id},
                    name: "IDX_UserWebsiteActivityUnit_WebsiteId_UserId_StartOfUnit_Application_Id")
                .Index(t => t.StartOfUnit,
                    name: "IDX_UserWebsiteActivityUnits_StartOfUnit");

            // Host must be unique across all websites and may be up to 2048 characters.
            CreateTable(
                "businessview.Websites",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Host = c.String(nullable: false, maxLength: 2048),
                        CategoryId = c.Int(),
                        FriendlyName = c.String(nullable: false),
                        Productivity = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Host, unique: true,
                    name: "IDX_WebSite_Host");
        }

        /// <summary>
        /// Order matters here. The foreign keys are dropped before any table, so that Websites and
        /// Applications can be dropped even though the unit tables reference them.
        /// </summary>
        public override void Down()
        {
            // If this key were still present, dropping Websites below, which happens before
            // UserWebsiteActivityUnits, would fail.
            DropForeignKey("businessview.UserWebsiteActivityUnits", "Website_Id", "businessview.Websites");
            DropForeignKey("businessview.UserWebsiteActivityUnits", "Application_Id", "businessview.Applications");
            // Applications is referenced by both unit tables, so both of its foreign keys have to
            // be gone before the final DropTable.
            DropForeignKey("businessview.UserApplicationActivityUnits", "Application_Id", "businessview.Applications");
            DropIndex("businessview.Websites", "IDX_WebSite_Host");
            DropIndex("businessview.UserWebsiteActivityUnits",
                "IDX_UserWebsiteActivityUnit_WebsiteId_UserId_StartOfUnit_Application_Id");
            DropIndex("businessview.UserApplicationActivityUnits",
                "IDX_UserApplicationActivityUnit_ApplicationId_UserId_StartOfUnit");
            DropIndex("businessview.Applications",
                "IDX_Application_OriginalFileName_ProductName_Company");
            // All constraints between these tables are gone at this point, so the drop order no
            // longer depends on references.
            DropTable("businessview.Websites");
            DropTable("businessview.UserWebsiteActivityUnits");
            DropTable("businessview.Users");
            DropTable("businessview.UserApplicationActivityUnits");
            DropTable("businessview.RawWebsiteActivities");
            DropTable("businessview.RawApplicationActivities");
            DropTable("businessview.Applications");
        }
    }
}
