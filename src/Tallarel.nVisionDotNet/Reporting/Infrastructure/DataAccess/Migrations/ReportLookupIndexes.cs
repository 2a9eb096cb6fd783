/*
 * Adds IsActive flags to report template spaces and templates, two delivery columns and a
 * SoftDeleted flag to reports, and three indexes on Reports. Down removes exactly these objects,
 * dropping the indexes before the columns.
 */
using System;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    /// <summary>
    /// What ReportIndexCleanup finds in place: the active flags, the report delivery and soft-delete
    /// columns, and the report lookup indexes it replaces (as its Down recreates them).
    /// </summary>
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20261101000000_ReportLookupIndexes")]
    public class ReportLookupIndexes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Not null with default false: every space that already exists gets IsActive false and
            // reads as inactive until it is set.
            migrationBuilder.AddColumn<bool>(
                name: "IsActive",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 12);

            // Same rule as for spaces: existing templates start with IsActive false.
            migrationBuilder.AddColumn<bool>(
                name: "IsActive",
                schema: "dotnet",
                table: "ReportTemplates",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 14);

            // Nullable text, so existing reports start with null and no value is required on
            // insert.
            migrationBuilder.AddColumn<string>(
                name: "DeliveryEmailId",
                schema: "dotnet",
                table: "Reports",
                type: "text",
                nullable: true)
                .Annotation("Relational:ColumnOrder", 20);

            // Uses timestamp without time zone like the other dates in this schema; existing
            // reports get null.
            migrationBuilder.AddColumn<DateTime>(
                name: "DeliveryQueuedDate",
                schema: "dotnet",
                table: "Reports",
                type: "timestamp without time zone",
                nullable: true)
                .Annotation("Relational:ColumnOrder", 21);

            // Existing reports get false, so filters on SoftDeleted = false still return them.
            // ColumnOrder 19 places this column before the two delivery columns in the model, even
            // though it is added after them.
            migrationBuilder.AddColumn<bool>(
                name: "SoftDeleted",
                schema: "dotnet",
                table: "Reports",
                type: "boolean",
                nullable: false,
                defaultValue: false)
                .Annotation("Relational:ColumnOrder", 19);

            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryEmailId",
                table: "Reports",
                column: "DeliveryEmailId",
                schema: "dotnet");

            // ScheduleId comes first, so the index serves filters on ScheduleId alone or on
            // ScheduleId with GenerationStatus, but not on GenerationStatus alone.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleId_GenerationStatus",
                table: "Reports",
                columns: new[] { "ScheduleId", "GenerationStatus" },
                schema: "dotnet");

            // Gives filters on SoftDeleted an index to use.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_SoftDeleted",
                table: "Reports",
                column: "SoftDeleted",
                schema: "dotnet");
        }

        /// <summary>
        /// Indexes are dropped before columns. In PostgreSQL, dropping a column also drops the
        /// indexes on it, so a DropIndex placed afterwards would find nothing to drop.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(name: "IX_Reports_DeliveryEmailId", schema: "dotnet", table: "Reports");
            // This index covers ScheduleId and GenerationStatus, which this migration does not
            // add, so both columns remain after it is dropped.
            migrationBuilder.DropIndex(name: "IX_Reports_ScheduleId_GenerationStatus", schema: "dotnet", table: "Reports");
            migrationBuilder.DropIndex(name: "IX_Reports_SoftDeleted", schema: "dotnet", table: "Reports");
            // Dropping the columns discards their values; running Up again brings them back with
            // false or null, not the old values.
            migrationBuilder.DropColumn(name: "IsActive", schema: "dotnet", table: "ReportTemplateSpaces");
            migrationBuilder.DropColumn(name: "IsActive", schema: "dotnet", table: "ReportTemplates");
            migrationBuilder.DropColumn(name: "DeliveryEmailId", schema: "dotnet", table: "Reports");
            migrationBuilder.DropColumn(name: "DeliveryQueuedDate", schema: "dotnet", table: "Reports");
            migrationBuilder.DropColumn(name: "SoftDeleted", schema: "dotnet", table: "Reports");
        }
    }
}
