/*
 * Brings the reporting schema forward and back. Up adds a non-null SoftDeleted flag to report
 * template spaces, folders and templates, and creates a table of numbered layout snapshots tied to
 * each template. It replaces the old unique name indexes with unique indexes that skip
 * soft-deleted rows. Down undoes these steps in reverse order: it drops the table and the filtered
 * indexes before dropping the SoftDeleted columns their filters name, then restores plain unique
 * name indexes.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    public partial class ReportTemplateVersions : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The existing unique name index is dropped so it can be recreated with a SoftDeleted
            // filter once that column exists.
            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateSpaces_Name",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            // The folder index is not recreated under this name; it is replaced by a composite
            // index with a new name.
            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateFolders_Name",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            // With nullable false and default false, every existing row gets false, so it counts
            // as live and stays covered by the filtered indexes.
            migrationBuilder.AddColumn<bool>(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 7);

            migrationBuilder.AddColumn<bool>(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplates",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 11);

            migrationBuilder.AddColumn<bool>(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 8);

            // The model gives Id no generated value, so each version row needs its Id set before
            // insert.
            migrationBuilder.CreateTable(
                name: "ReportTemplateVersions",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    ReportTemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    LayoutData = table.Column<byte[]>(type: "bytea", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportTemplateVersions", x => x.Id);
                    // Cascade means deleting a template row also deletes all of its version rows.
                    table.ForeignKey(
                        name: "FK_ReportTemplateVersions_ReportTemplates_ReportTemplateId",
                        column: x => x.ReportTemplateId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Only rows with SoftDeleted = False take part in uniqueness, so a soft-deleted space
            // named "Sales" does not block a new live "Sales". Two live spaces with the same name
            // still conflict.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateSpaces_Name",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "Name",
                unique: true,
                filter: "\"SoftDeleted\" = False");

            // Folder names now only need to be unique within the same space and parent, so "Q1"
            // may exist under two different parents.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_Name_SpaceId_ParentId",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                columns: new[] { "Name", "SpaceId", "ParentId" },
                unique: true,
                filter: "\"SoftDeleted\" = False");

            // A template can hold each version Number at most once, so the pair (template, 3) can
            // occur only once.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateVersions_ReportTemplateId_Number",
                schema: "dotnet",
                table: "ReportTemplateVersions",
                columns: new[] { "ReportTemplateId", "Number" },
                unique: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored version, and nothing here restores those
            // rows.
            migrationBuilder.DropTable(
                name: "ReportTemplateVersions",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateSpaces_Name",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateFolders_Name_SpaceId_ParentId",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            migrationBuilder.DropColumn(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropColumn(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropColumn(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            // This fails if a soft-deleted space and a live space share a name, because this index
            // has no filter to exclude the soft-deleted row.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateSpaces_Name",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "Name",
                unique: true);

            // Folder names become unique across all spaces and parents again.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_Name",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "Name",
                unique: true);
        }
    }
}
