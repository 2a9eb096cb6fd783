/*
 * Adds a nullable Code column of up to 100 characters to the report template space and folder
 * tables in the dotnet schema, and Down drops both columns again, so each method undoes the other.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Tallarel.nVisionDotNet.Infrastructure.DataAccess.Migrations
{
    /// <inheritdoc />
    public partial class FolderCode_SpaceCode : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows take null and need no default; order 8 places it after
            // SoftDeleted, as in the target model.
            migrationBuilder.AddColumn<string>(
                name: "Code",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                type: "character varying(100)",
                maxLength: 100,
                nullable: true)
                .Annotation("Relational:ColumnOrder", 8);

            // Order 9 here because folders have one more column, ParentId, ahead of SoftDeleted.
            migrationBuilder.AddColumn<string>(
                name: "Code",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                type: "character varying(100)",
                maxLength: 100,
                nullable: true)
                .Annotation("Relational:ColumnOrder", 9);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any codes stored since Up ran.
            migrationBuilder.DropColumn(
                name: "Code",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropColumn(
                name: "Code",
                schema: "dotnet",
                table: "ReportTemplateFolders");
        }
    }
}
