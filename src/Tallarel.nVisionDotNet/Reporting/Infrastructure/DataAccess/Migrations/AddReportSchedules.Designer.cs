using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    public partial class AddReportSchedules : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplateFolders_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplateFolders_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplates_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplates_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplateSpaces_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropForeignKey(
                name: "FK_ReportTemplateSpaces_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropTable(
                name: "FavoriteReports",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "ReportParameterSets",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "Reports",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "ReportFiles",
                schema: "dotnet");

            migrationBuilder.DropTable(
                name: "ReportSchedules",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateSpaces_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateSpaces_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplates_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplates_FolderId_Name",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplates_SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplates_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateFolders_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            migrationBuilder.DropIndex(
                name: "IX_ReportTemplateFolders_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders");

            migrationBuilder.DropColumn(
                name: "Description",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropColumn(
                name: "PredefinedSpaceType",
                schema: "dotnet",
                table: "ReportTemplateSpaces");

            migrationBuilder.DropColumn(
                name: "ParametersSchemaVersion",
                schema: "dotnet",
                table: "ReportTemplates");

            migrationBuilder.DropColumn(
                name: "PredefinedSpaceType",
                schema: "dotnet",
                table: "ReportTemplates");
        }
    }
}
