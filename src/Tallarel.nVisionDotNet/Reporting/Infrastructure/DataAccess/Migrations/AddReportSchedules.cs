using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20260728152853_AddReportSchedules")]
    public partial class AddReportSchedules : Migration
    {
        /// <summary>
        /// Adds the report runs, their files, schedules, parameter sets, favorites and the command
        /// outbox; Down (in the designer file) takes them away again.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This column is nullable, so rows already in ReportTemplateSpaces take null and no
            // default is needed. The same holds for the PredefinedSpaceType columns below.
            // ColumnOrder only places columns when a table is created; in PostgreSQL an added
            // column always goes to the end, whatever the number.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                type: "character varying(500)",
                maxLength: 500,
                nullable: true)
                .Annotation("Relational:ColumnOrder", 11);

            migrationBuilder.AddColumn<int>(
                name: "PredefinedSpaceType",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                type: "integer",
                nullable: true)
                .Annotation("Relational:ColumnOrder", 10);

            // This column is non-null on a table that already has rows, so the default is what
            // lets the column be added. Every existing template is stamped with version 1. Without
            // the default, adding the column fails on any populated table.
            migrationBuilder.AddColumn<int>(
                name: "ParametersSchemaVersion",
                schema: "dotnet",
                table: "ReportTemplates",
                type: "integer",
                nullable: false,
                defaultValue: 1)
                .Annotation("Relational:ColumnOrder", 12);

            migrationBuilder.AddColumn<int>(
                name: "PredefinedSpaceType",
                schema: "dotnet",
                table: "ReportTemplates",
                type: "integer",
                nullable: true)
                .Annotation("Relational:ColumnOrder", 13);

            // CommandOutbox has no foreign keys, so nothing depends on when it is created. Id is
            // identity by default, which still accepts an explicit value on insert. The timestamp
            // columns here and in the tables below are without time zone: values are stored as
            // written, so writers and readers must keep to one clock.
            migrationBuilder.CreateTable(
                name: "CommandOutbox",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    CommandId = table.Column<Guid>(type: "uuid", nullable: false),
                    CommandStatus = table.Column<int>(type: "integer", nullable: false),
                    CommandType = table.Column<string>(type: "text", nullable: false),
                    ErrorMessage = table.Column<string>(type: "text", nullable: true),
                    FinishedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    PartitionKey = table.Column<string>(type: "text", nullable: false),
                    Payload = table.Column<string>(type: "text", nullable: false),
                    RecipientModule = table.Column<string>(type: "text", nullable: false),
                    ReservedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    ReservedUntil = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    ScheduledSendTime = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    StartedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    Timestamp = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    UserId = table.Column<int>(type: "integer", nullable: true)
                },
                constraints: table =>
                {
                    // Only Id is keyed. Nothing here makes CommandId unique, so the database
                    // accepts two rows with the same CommandId.
                    table.PrimaryKey("PK_CommandOutbox", x => x.Id);
                });

            // ReportFiles must exist before Reports, which references it. Id has no database
            // default, so every insert must supply one; the same goes for the other uuid keys
            // below. FileSizeBytes is not checked against the length of Data.
            migrationBuilder.CreateTable(
                name: "ReportFiles",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FileName = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    FileSizeBytes = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<byte[]>(type: "bytea", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportFiles", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ReportParameterSets",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    TemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    ParametersJson = table.Column<string>(type: "text", nullable: false),
                    ParametersSchemaVersion = table.Column<int>(type: "integer", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportParameterSets", x => x.Id);
                    // All three keys restrict, so a template or user cannot be deleted while any
                    // parameter set points at it.
                    table.ForeignKey(
                        name: "FK_ReportParameterSets_ReportTemplates_TemplateId",
                        column: x => x.TemplateId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ReportParameterSets_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ReportParameterSets_Users_UpdatedBy",
                        column: x => x.UpdatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // ReportSchedules must exist before FavoriteReports and Reports, whose ScheduleId keys
            // point here. Cron is stored as text of up to 100 characters, and nothing here checks
            // its syntax. SoftDeleted defaults to false for inserts that omit it.
            migrationBuilder.CreateTable(
                name: "ReportSchedules",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    TemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    Description = table.Column<string>(type: "character varying(1000)", maxLength: 1000, nullable: true),
                    FileFormat = table.Column<int>(type: "integer", nullable: false),
                    Cron = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    StartDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    RecipientsJson = table.Column<string>(type: "text", nullable: false),
                    ParametersJson = table.Column<string>(type: "text", nullable: false),
                    ParametersSchemaVersion = table.Column<int>(type: "integer", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    SoftDeleted = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportSchedules", x => x.Id);
                    // As with parameter sets, a template or user cannot be deleted while any
                    // schedule references it.
                    table.ForeignKey(
                        name: "FK_ReportSchedules_ReportTemplates_TemplateId",
                        column: x => x.TemplateId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ReportSchedules_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ReportSchedules_Users_UpdatedBy",
                        column: x => x.UpdatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // TemplateId is required and ScheduleId is optional. The database does not check that
            // a favorite's schedule belongs to the same template.
            migrationBuilder.CreateTable(
                name: "FavoriteReports",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<int>(type: "integer", nullable: false),
                    TemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    ScheduleId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreationDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FavoriteReports", x => x.Id);
                    // All three keys cascade, so deleting a schedule, template or user also
                    // removes its favorites. For templates and users this only happens when the
                    // Restrict keys elsewhere allow the delete. For example, a template with any
                    // Reports, ReportSchedules or ReportParameterSets row cannot be deleted,
                    // favorites or not.
                    table.ForeignKey(
                        name: "FK_FavoriteReports_ReportSchedules_ScheduleId",
                        column: x => x.ScheduleId,
                        principalSchema: "dotnet",
                        principalTable: "ReportSchedules",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FavoriteReports_ReportTemplates_TemplateId",
                        column: x => x.TemplateId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FavoriteReports_Users_UserId",
                        column: x => x.UserId,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Reports is created last among the tables because it references ReportFiles,
            // ReportSchedules, ReportTemplates, ReportTemplateVersions and Users.
            // ReportTemplateVersions must already exist when this runs. The JSON columns are plain
            // text, and the database does not validate their content.
            migrationBuilder.CreateTable(
                name: "Reports",
                schema: "dotnet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    TemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    TemplateVersionId = table.Column<Guid>(type: "uuid", nullable: true),
                    ScheduleId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    CanceledBy = table.Column<int>(type: "integer", nullable: true),
                    FileId = table.Column<Guid>(type: "uuid", nullable: true),
                    Trigger = table.Column<int>(type: "integer", nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    StartedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    CompletedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    DeliveredDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    GenerationStatus = table.Column<int>(type: "integer", nullable: false),
                    GenerationErrorMessage = table.Column<string>(type: "text", nullable: true),
                    DeliveryStatus = table.Column<int>(type: "integer", nullable: false),
                    DeliveryErrorMessage = table.Column<string>(type: "text", nullable: true),
                    FileFormat = table.Column<int>(type: "integer", nullable: false),
                    NeedsAttention = table.Column<bool>(type: "boolean", nullable: false),
                    ParametersJson = table.Column<string>(type: "text", nullable: true),
                    EmailAddressesJson = table.Column<string>(type: "text", nullable: true),
                    ScheduleTime = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Reports", x => x.Id);
                    // Cascade runs from the file to the run. Deleting a ReportFiles row deletes
                    // every Reports row whose FileId points at it; it does not just clear FileId.
                    table.ForeignKey(
                        name: "FK_Reports_ReportFiles_FileId",
                        column: x => x.FileId,
                        principalSchema: "dotnet",
                        principalTable: "ReportFiles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With Restrict here, a schedule cannot be hard-deleted while any Reports row
                    // references it. Its FavoriteReports rows are removed only when such a delete
                    // goes through.
                    table.ForeignKey(
                        name: "FK_Reports_ReportSchedules_ScheduleId",
                        column: x => x.ScheduleId,
                        principalSchema: "dotnet",
                        principalTable: "ReportSchedules",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // TemplateVersionId is optional, but when set, that version row cannot be
                    // deleted while a run references it.
                    table.ForeignKey(
                        name: "FK_Reports_ReportTemplateVersions_TemplateVersionId",
                        column: x => x.TemplateVersionId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplateVersions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Reports_ReportTemplates_TemplateId",
                        column: x => x.TemplateId,
                        principalSchema: "dotnet",
                        principalTable: "ReportTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Both user keys restrict, so a user who created or canceled any run cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_Reports_Users_CanceledBy",
                        column: x => x.CanceledBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Reports_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // PostgreSQL does not index foreign key columns on its own. These indexes on the audit
            // columns serve the Users keys added at the end, whose Restrict check on a user delete
            // would otherwise scan each table.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateSpaces_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "CreatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateSpaces_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "UpdatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "CreatedBy");

            // This index is not unique, so the database accepts two templates with the same name
            // in one folder. The same holds for the TemplateId and Name indexes on parameter sets
            // and schedules.
            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_FolderId_Name",
                schema: "dotnet",
                table: "ReportTemplates",
                columns: new[] { "FolderId", "Name" });

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_SoftDeleted",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "SoftDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplates_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "UpdatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "CreatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportTemplateFolders_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "UpdatedBy");

            // This partial index holds only rows whose CommandStatus is 2 or 3. PostgreSQL uses it
            // only for a query whose WHERE clause implies that condition. If those status numbers
            // change, this filter has to change with them.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ReservedUntil",
                schema: "dotnet",
                table: "CommandOutbox",
                column: "ReservedUntil",
                filter: "\"CommandStatus\" IN (2, 3)");

            // This index is partial on CommandStatus 1 and puts nulls first, so rows without a
            // ScheduledSendTime come before dated ones. PostgreSQL's ascending default puts nulls
            // last, so an ascending query must ask for NULLS FIRST to read this index in order
            // without a sort.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ScheduledSendTime",
                schema: "dotnet",
                table: "CommandOutbox",
                column: "ScheduledSendTime",
                filter: "\"CommandStatus\" = 1")
                .Annotation("Npgsql:IndexNullSortOrder", new[] { NullSortOrder.NullsFirst });

            migrationBuilder.CreateIndex(
                name: "IX_FavoriteReports_ScheduleId",
                schema: "dotnet",
                table: "FavoriteReports",
                column: "ScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_FavoriteReports_TemplateId",
                schema: "dotnet",
                table: "FavoriteReports",
                column: "TemplateId");

            // Neither user index on favorites is unique, so the database accepts the same user
            // with the same template or schedule more than once.
            migrationBuilder.CreateIndex(
                name: "IX_FavoriteReports_UserId_ScheduleId",
                schema: "dotnet",
                table: "FavoriteReports",
                columns: new[] { "UserId", "ScheduleId" });

            migrationBuilder.CreateIndex(
                name: "IX_FavoriteReports_UserId_TemplateId",
                schema: "dotnet",
                table: "FavoriteReports",
                columns: new[] { "UserId", "TemplateId" });

            migrationBuilder.CreateIndex(
                name: "IX_ReportFiles_CreatedDate",
                schema: "dotnet",
                table: "ReportFiles",
                column: "CreatedDate");

            migrationBuilder.CreateIndex(
                name: "IX_ReportParameterSets_CreatedBy",
                schema: "dotnet",
                table: "ReportParameterSets",
                column: "CreatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportParameterSets_TemplateId_Name",
                schema: "dotnet",
                table: "ReportParameterSets",
                columns: new[] { "TemplateId", "Name" });

            migrationBuilder.CreateIndex(
                name: "IX_ReportParameterSets_UpdatedBy",
                schema: "dotnet",
                table: "ReportParameterSets",
                column: "UpdatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CanceledBy",
                schema: "dotnet",
                table: "Reports",
                column: "CanceledBy");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CompletedDate",
                schema: "dotnet",
                table: "Reports",
                column: "CompletedDate");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedBy",
                schema: "dotnet",
                table: "Reports",
                column: "CreatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedDate",
                schema: "dotnet",
                table: "Reports",
                column: "CreatedDate");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryStatus",
                schema: "dotnet",
                table: "Reports",
                column: "DeliveryStatus");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_FileId",
                schema: "dotnet",
                table: "Reports",
                column: "FileId");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_GenerationStatus",
                schema: "dotnet",
                table: "Reports",
                column: "GenerationStatus");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_NeedsAttention",
                schema: "dotnet",
                table: "Reports",
                column: "NeedsAttention");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleId",
                schema: "dotnet",
                table: "Reports",
                column: "ScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleTime",
                schema: "dotnet",
                table: "Reports",
                column: "ScheduleTime");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateId",
                schema: "dotnet",
                table: "Reports",
                column: "TemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateVersionId",
                schema: "dotnet",
                table: "Reports",
                column: "TemplateVersionId");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_Trigger",
                schema: "dotnet",
                table: "Reports",
                column: "Trigger");

            migrationBuilder.CreateIndex(
                name: "IX_ReportSchedules_CreatedBy",
                schema: "dotnet",
                table: "ReportSchedules",
                column: "CreatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ReportSchedules_Name",
                schema: "dotnet",
                table: "ReportSchedules",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_ReportSchedules_TemplateId_Name",
                schema: "dotnet",
                table: "ReportSchedules",
                columns: new[] { "TemplateId", "Name" });

            migrationBuilder.CreateIndex(
                name: "IX_ReportSchedules_UpdatedBy",
                schema: "dotnet",
                table: "ReportSchedules",
                column: "UpdatedBy");

            // Each AddForeignKey checks every row already in the table. A CreatedBy or UpdatedBy
            // value with no matching user makes the migration fail; null values pass.
            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplateFolders_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "CreatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplateFolders_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateFolders",
                column: "UpdatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplates_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "CreatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplates_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplates",
                column: "UpdatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplateSpaces_Users_CreatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "CreatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_ReportTemplateSpaces_Users_UpdatedBy",
                schema: "dotnet",
                table: "ReportTemplateSpaces",
                column: "UpdatedBy",
                principalSchema: "interoperability",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
