/*
 * Creates the dotnet schema and seven tables: an event log, two history tables, and the report
 * template hierarchy of spaces, folders, templates and a space's user groups. It also adds their
 * keys, foreign keys and indexes. Up creates each table before any table whose foreign key points
 * at it, and Down drops them in the opposite direction. This way no table is removed while another
 * still references it.
 */
using System;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    /// <summary>
    /// The Reporting tables as they stood before ReportTemplateVersions, the first migration that
    /// changes them: the later migrations alter these tables and need them in place.
    /// </summary>
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20240801000000_ReportingInitial")]
    public class ReportingInitial : Migration
    {
        /// <summary>
        /// ReportTemplateSpaces must exist before ReportTemplateFolders and
        /// ReportTemplateSpaceUserGroups, and folders before ReportTemplates, because each foreign
        /// key needs its principal table in place.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the schema only when it is absent; it has to run before any table is created
            // in it.
            migrationBuilder.EnsureSchema(
                name: "dotnet");

            // EntityId and EntityType have no foreign key, so a row can point at an entity of any
            // type and remains after that entity is deleted. CreatedBy is a plain nullable
            // integer.
            migrationBuilder.CreateTable(
                name: "EventLogs",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    Type = table.Column<string>(type: "character varying(1000)", maxLength: 1000, nullable: false),
                    EntityType = table.Column<string>(type: "character varying(1000)", maxLength: 1000, nullable: false),
                    EntityId = table.Column<Guid>(type: "uuid", nullable: false),
                    EntityName = table.Column<string>(type: "character varying(1000)", maxLength: 1000, nullable: true),
                    Data = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key; rows are looked up by entity or by date through the two
                    // indexes created below.
                    table.PrimaryKey("PK_EventLogs", x => x.Id);
                });

            // Visibility is stored as text of at most 20 characters, so every value it takes must
            // fit that length.
            migrationBuilder.CreateTable(
                name: "ReportTemplateSpaces",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true),
                    Name = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    Visibility = table.Column<string>(type: "character varying(20)", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by Id; a separate unique index below also makes Name unique across all
                    // spaces.
                    table.PrimaryKey("PK_ReportTemplateSpaces", x => x.Id);
                });

            // Each seed is recorded once under its SeedId of up to 200 characters; inserting the
            // same id again fails on the primary key.
            migrationBuilder.CreateTable(
                name: "SeedsHistory",
                schema: "dotnet",
                columns: table => new
                {
                    SeedId = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    SeedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SeedsHistory", x => x.SeedId);
                });

            // Keyed by the Version timestamp, so each version appears at most once; MigrationDate
            // is a separate time.
            migrationBuilder.CreateTable(
                name: "ViewsMigrationsHistory",
                schema: "dotnet",
                columns: table => new
                {
                    Version = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    MigrationDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ViewsMigrationsHistory", x => x.Version);
                });

            // Folders form a tree inside a space: ParentId is null for a top-level folder and
            // otherwise holds the Id of another folder.
            migrationBuilder.CreateTable(
                name: "ReportTemplateFolders",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true),
                    Name = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    SpaceId = table.Column<Guid>(type: "uuid", nullable: false),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportTemplateFolders", x => x.Id);
                    // Restrict on the self reference: a folder that still has child folders cannot
                    // be deleted until they are removed or re-parented.
                    table.ForeignKey(
                        name: "FK_ReportTemplateFolders_ReportTemplateFolders_ParentId",
                        column: x => x.ParentId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplateFolders",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Restrict: a space cannot be deleted while any folder still belongs to it.
                    table.ForeignKey(
                        name: "FK_ReportTemplateFolders_ReportTemplateSpaces_SpaceId",
                        column: x => x.SpaceId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplateSpaces",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Lists which user groups a space is given; UserGroupId is a plain integer with no
            // foreign key here.
            migrationBuilder.CreateTable(
                name: "ReportTemplateSpaceUserGroups",
                schema: "dotnet",
                columns: table => new
                {
                    ReportTemplateSpaceId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserGroupId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a group appear at most once per space; inserting the
                    // same pair twice fails.
                    table.PrimaryKey("PK_ReportTemplateSpaceUserGroups", x => new { x.ReportTemplateSpaceId, x.UserGroupId });
                    // Cascade, unlike the Restrict rules on folders: deleting a space also deletes
                    // its group rows.
                    table.ForeignKey(
                        name: "FK_ReportTemplateSpaceUserGroups_ReportTemplateSpaces_ReportTe~",
                        column: x => x.ReportTemplateSpaceId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplateSpaces",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // LayoutData is required binary data. IsPredefined is not null and has no default, so
            // an insert that omits it fails.
            migrationBuilder.CreateTable(
                name: "ReportTemplates",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true),
                    Url = table.Column<string>(type: "character varying(50)", maxLength: 50, nullable: false),
                    Name = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    LayoutData = table.Column<byte[]>(type: "bytea", nullable: false),
                    FolderId = table.Column<Guid>(type: "uuid", nullable: false),
                    IsPredefined = table.Column<bool>(type: "boolean", nullable: false),
                    Description = table.Column<string>(type: "character varying(1000)", maxLength: 1000, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportTemplates", x => x.Id);
                    // Restrict: a folder that still holds templates cannot be deleted.
                    table.ForeignKey(
                        name: "FK_ReportTemplates_ReportTemplateFolders_FolderId",
                        column: x => x.FolderId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplateFolders",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Serves queries that filter or order log rows by creation time.
            migrationBuilder.CreateIndex(
                name: "IX_EventLogs_CreatedDate",
                schema: "dotnet",
                table: "EventLogs",
                column: "CreatedDate");

            // EntityId leads, so the index serves lookups by id alone as well as by id and type
            // together.
            migrationBuilder.CreateIndex(
                name: "IX_EventLogs_EntityId_EntityType",
                schema: "dotnet",
                table: "EventLogs",
                columns: new[] { "EntityId", "EntityType" });

            // Unique over the whole table, not per parent or per space. A second folder named
            // Archive is rejected even if it sits in another space.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_Name",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "Name",
                unique: true);

            // Indexes the foreign key column, so finding a folder's children, and the Restrict
            // check when a folder is deleted, need no scan of every folder.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_ParentId",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "ParentId");

            // Same purpose for SpaceId: finding a space's folders, and the Restrict check when a
            // space is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_SpaceId",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "SpaceId");

            // Lets the folder's Restrict check and the listing of a folder's templates use an
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_FolderId",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "FolderId");

            // Unique, with at most 50 characters, so no two templates share a Url.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_Url",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "Url",
                unique: true);

            // No two spaces may share a Name.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateSpaces_Name",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "Name",
                unique: true);
        }

        /// <summary>
        /// Drops in reverse dependency order: templates go before folders, user groups and folders
        /// go before spaces, and the tables with no foreign keys can go at any point.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ReportTemplates",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "ReportTemplateSpaceUserGroups",
                schema: "dotnet");

            // Dropped after ReportTemplates, whose FolderId points here; the self reference is
            // removed along with the table.
            migrationBuilder.DropTable(
                name: "ReportTemplateFolders",
                schema: "dotnet");

            // The two history tables have no foreign keys, so their place in this order does not
            // matter.
            migrationBuilder.DropTable(
                name: "ViewsMigrationsHistory",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "SeedsHistory",
                schema: "dotnet");

            // Dropped only after ReportTemplateSpaceUserGroups and ReportTemplateFolders, the two
            // tables that reference it.
            migrationBuilder.DropTable(
                name: "ReportTemplateSpaces",
                schema: "dotnet");

            // EventLogs references no table and no table references it, so it can go last.
            migrationBuilder.DropTable(
                name: "EventLogs",
                schema: "dotnet");
        }
    }
}
