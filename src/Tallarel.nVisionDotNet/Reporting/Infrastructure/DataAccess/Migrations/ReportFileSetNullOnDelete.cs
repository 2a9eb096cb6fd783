/*
 * Changes what deleting a ReportFiles row does to the Reports rows that reference it through
 * FileId: Up makes the database set their FileId to null, and Down goes back to deleting those
 * reports.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    /// <inheritdoc />
    public partial class ReportFileSetNullOnDelete : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because its delete rule is changed by recreating the
            // constraint, and the new one reuses this name.
            migrationBuilder.DropForeignKey(
                name: "FK_Reports_ReportFiles_FileId",
                schema: "dotnet",
                table: "Reports");

            // With SetNull, deleting a file keeps its reports and nulls their FileId, which only
            // works if FileId allows nulls.
            migrationBuilder.AddForeignKey(
                name: "FK_Reports_ReportFiles_FileId",
                schema: "dotnet",
                table: "Reports",
                column: "FileId",
                principalSchema: "dotnet",
                principalTable: "ReportFiles",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down repeats Up's drop-then-add order so the migration can be reverted.
            migrationBuilder.DropForeignKey(
                name: "FK_Reports_ReportFiles_FileId",
                schema: "dotnet",
                table: "Reports");

            // Cascade again deletes each report whose FileId points at a deleted file.
            migrationBuilder.AddForeignKey(
                name: "FK_Reports_ReportFiles_FileId",
                schema: "dotnet",
                table: "Reports",
                column: "FileId",
                principalSchema: "dotnet",
                principalTable: "ReportFiles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
