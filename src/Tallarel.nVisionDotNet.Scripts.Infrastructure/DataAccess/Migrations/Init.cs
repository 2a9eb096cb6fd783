/*
 * Builds the initial PostgreSQL layout of the "script" schema for ScriptDbContext: script
 * categories, scripts and their numbered versions, per-device execution results, a command outbox
 * and a seed history table. Up first creates the schema. It then creates each table with its
 * primary key and with any foreign keys whose target table already exists, and then the indexes.
 * Last come the three foreign keys that point at tables created later or that close the cycle
 * between Scripts and ScriptVersions. Several foreign keys target Users and Devices in the
 * "interoperability" schema, so those tables must exist before this runs, and Down removes the
 * tables in reverse dependency order while leaving the schema in place.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ScriptDbContext))]
    [Migration("20260518120000_Init")]
    public partial class Init : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // EnsureSchema creates "script" only if it is missing, so an existing schema does not
            // stop the migration; Down has no matching drop, so the schema outlives a rollback.
            migrationBuilder.EnsureSchema(
                name: "script");

            // Id is an identity by default column: PostgreSQL assigns the next value when an
            // insert omits it but still accepts an explicit value. Timestamps are stored without a
            // time zone, so no offset is kept with a written DateTime.
            migrationBuilder.CreateTable(
                name: "CommandOutbox",
                schema: "script",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    CommandId = table.Column<Guid>(type: "uuid", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ScheduledSendTime = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    CommandType = table.Column<string>(type: "text", nullable: false),
                    UserId = table.Column<int>(type: "integer", nullable: true),
                    RecipientModule = table.Column<string>(type: "text", nullable: false),
                    PartitionKey = table.Column<string>(type: "text", nullable: false),
                    CommandStatus = table.Column<int>(type: "integer", nullable: false),
                    ReservedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    ReservedUntil = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    StartedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    FinishedAt = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    ErrorMessage = table.Column<string>(type: "text", nullable: true),
                    Payload = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone; CommandId gets no unique constraint or index here, so
                    // the same CommandId may appear on several rows.
                    table.PrimaryKey("PK_CommandOutbox", x => x.Id);
                });

            // The boolean flags default to false when an insert omits them. xmin is declared as an
            // xid row version: PostgreSQL's xmin system column holds the id of the transaction
            // that last wrote the row, so EF Core can use it as an optimistic concurrency token
            // and reject an update to a row changed since it was read.
            migrationBuilder.CreateTable(
                name: "ScriptCategories",
                schema: "script",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    IsDefault = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    OneTimeScripts = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    SoftDeleted = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid key has no default or generation strategy, so every insert must
                    // supply it.
                    table.PrimaryKey("PK_ScriptCategories", x => x.Id);
                    // Deleting a referenced user sets CreatedBy to null instead of blocking the
                    // delete, which is why the audit user columns are nullable.
                    table.ForeignKey(
                        name: "FK_ScriptCategories_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // UpdatedBy has its own SET NULL constraint, so the same user can be both
                    // creator and updater of a row and each reference is cleared separately.
                    table.ForeignKey(
                        name: "FK_ScriptCategories_Users_UpdatedBy",
                        column: x => x.UpdatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Rows are keyed by a string SeedId of up to 200 characters with a required date; the
            // table has no foreign keys and depends on no other table.
            migrationBuilder.CreateTable(
                name: "SeedsHistory",
                schema: "script",
                columns: table => new
                {
                    SeedId = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    SeedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    // Inserting an existing SeedId violates this key, so each SeedId can be stored
                    // at most once.
                    table.PrimaryKey("PK_SeedsHistory", x => x.SeedId);
                });

            // This table is created before Scripts and ScriptVersions exist, so only its links to
            // interoperability tables are declared inline; its links to the script tables are
            // added at the end of Up.
            migrationBuilder.CreateTable(
                name: "ScriptExecutionResults",
                schema: "script",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    ScriptId = table.Column<Guid>(type: "uuid", nullable: false),
                    ScriptVersionNumber = table.Column<int>(type: "integer", nullable: false),
                    DeviceId = table.Column<int>(type: "integer", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    FinishedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    FailureReason = table.Column<string>(type: "text", nullable: true),
                    ErrorCode = table.Column<int>(type: "integer", nullable: true),
                    ExecutionGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    NVisionLogId = table.Column<long>(type: "bigint", nullable: true),
                    HideFromList = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ScriptExecutionResults", x => x.Id);
                    // Restrict: a device that still has execution results cannot be deleted until
                    // those results are gone; DeviceId is not nullable, so SET NULL could not
                    // apply here.
                    table.ForeignKey(
                        name: "FK_ScriptExecutionResults_Devices_DeviceId",
                        column: x => x.DeviceId,
                        principalSchema: "interoperability",
                        principalTable: "Devices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Results remain when their creating user is deleted; only CreatedBy becomes
                    // null.
                    table.ForeignKey(
                        name: "FK_ScriptExecutionResults_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Name is capped at 256 characters and Description at 2000, and PostgreSQL rejects
            // longer values. PublishedVersionNumber is optional while VersionSequence is required.
            // OneTimeScript and SoftDeleted default to false, and xmin is a concurrency token as
            // on categories.
            migrationBuilder.CreateTable(
                name: "Scripts",
                schema: "script",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    CategoryId = table.Column<Guid>(type: "uuid", nullable: false),
                    PublishedVersionNumber = table.Column<int>(type: "integer", nullable: true),
                    VersionSequence = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    Description = table.Column<string>(type: "character varying(2000)", maxLength: 2000, nullable: true),
                    Source = table.Column<int>(type: "integer", nullable: false),
                    OneTimeScript = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    BuiltinScriptAuthor = table.Column<string>(type: "text", nullable: true),
                    SoftDeleted = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedBy = table.Column<int>(type: "integer", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Scripts", x => x.Id);
                    // CategoryId is required, so every script belongs to one category. Restrict
                    // refuses to delete a category while any script row references it, including
                    // rows with SoftDeleted set, since that is only a column value.
                    table.ForeignKey(
                        name: "FK_Scripts_ScriptCategories_CategoryId",
                        column: x => x.CategoryId,
                        principalSchema: "script",
                        principalTable: "ScriptCategories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // ContentHash holds up to 128 characters and Frozen defaults to false; xmin again
            // serves as the row version.
            migrationBuilder.CreateTable(
                name: "ScriptVersions",
                schema: "script",
                columns: table => new
                {
                    OwnerScriptId = table.Column<Guid>(type: "uuid", nullable: false),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    Description = table.Column<string>(type: "character varying(2000)", maxLength: 2000, nullable: true),
                    Content = table.Column<string>(type: "text", nullable: false),
                    ContentHash = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: false),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    PublishedBy = table.Column<int>(type: "integer", nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Frozen = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    CreatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    PublishedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UpdatedDate = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes Number unique only within one script: scripts A and
                    // B can both have version 1, but A cannot have two version 1 rows. Other
                    // tables refer to a version by the pair (script id, number).
                    table.PrimaryKey("PK_ScriptVersions", x => new { x.OwnerScriptId, x.Number });
                    // Cascade: deleting a script deletes all of its versions. This key can be
                    // declared inline because Scripts already exists.
                    table.ForeignKey(
                        name: "FK_ScriptVersions_Scripts_OwnerScriptId",
                        column: x => x.OwnerScriptId,
                        principalSchema: "script",
                        principalTable: "Scripts",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // A deleted user clears CreatedBy on versions it created; the version itself
                    // stays.
                    table.ForeignKey(
                        name: "FK_ScriptVersions_Users_CreatedBy",
                        column: x => x.CreatedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // PublishedBy is cleared the same way, independently of CreatedBy.
                    table.ForeignKey(
                        name: "FK_ScriptVersions_Users_PublishedBy",
                        column: x => x.PublishedBy,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Partial index: only rows whose CommandStatus is 2 or 3 are indexed on ReservedUntil,
            // keeping it small. PostgreSQL uses it only for queries whose conditions imply that
            // same filter. The column name is quoted because unquoted identifiers fold to lower
            // case.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ReservedUntil",
                schema: "script",
                table: "CommandOutbox",
                column: "ReservedUntil",
                filter: "\"CommandStatus\" IN (2, 3)");

            // Partial index over rows with CommandStatus 1, ascending on ScheduledSendTime with
            // nulls first. For example, times null, 10:00 and 09:00 are read in index order as
            // null, 09:00, 10:00.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ScheduledSendTime",
                schema: "script",
                table: "CommandOutbox",
                column: "ScheduledSendTime",
                filter: "\"CommandStatus\" = 1")
                .Annotation("Npgsql:IndexNullSortOrder", new[] { NullSortOrder.NullsFirst });

            // PostgreSQL does not index referencing columns on its own; these indexes let the SET
            // NULL on a user delete find referencing rows without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptCategories_CreatedBy",
                schema: "script",
                table: "ScriptCategories",
                column: "CreatedBy");

            // Not unique, so two categories may share a name at the database level.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptCategories_Name",
                schema: "script",
                table: "ScriptCategories",
                column: "Name");

            // Single-column indexes on the boolean flags support filtering on each flag
            // separately.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptCategories_OneTimeScripts",
                schema: "script",
                table: "ScriptCategories",
                column: "OneTimeScripts");

            migrationBuilder.CreateIndex(
                name: "IX_ScriptCategories_SoftDeleted",
                schema: "script",
                table: "ScriptCategories",
                column: "SoftDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_ScriptCategories_UpdatedBy",
                schema: "script",
                table: "ScriptCategories",
                column: "UpdatedBy");

            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_CreatedBy",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "CreatedBy");

            // Supports range filters and ordering by creation time.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_CreatedDate",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "CreatedDate");

            // Also serves the Restrict check when a device is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_DeviceId",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "DeviceId");

            // The composite index below leads with HideFromList, so lookups on ExecutionGroupId
            // alone rely on this one.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_ExecutionGroupId",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "ExecutionGroupId");

            // Serves equality on HideFromList combined with ExecutionGroupId.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_HideFromList_ExecutionGroupId",
                schema: "script",
                table: "ScriptExecutionResults",
                columns: new[] { "HideFromList", "ExecutionGroupId" });

            // NVisionLogId has no foreign key; this index only speeds lookups by that value.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_NVisionLogId",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "NVisionLogId");

            // Matches the composite foreign key to ScriptVersions added below, and its leading
            // ScriptId also serves the single-column key to Scripts.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptExecutionResults_ScriptId_ScriptVersionNumber",
                schema: "script",
                table: "ScriptExecutionResults",
                columns: new[] { "ScriptId", "ScriptVersionNumber" });

            // Lets the Restrict check on category deletion find referencing scripts by index.
            migrationBuilder.CreateIndex(
                name: "IX_Scripts_CategoryId",
                schema: "script",
                table: "Scripts",
                column: "CategoryId");

            // Id alone is already the primary key; this pair matches the columns of the foreign
            // key to ScriptVersions added at the end of Up.
            migrationBuilder.CreateIndex(
                name: "IX_Scripts_Id_PublishedVersionNumber",
                schema: "script",
                table: "Scripts",
                columns: new[] { "Id", "PublishedVersionNumber" });

            // Not unique, so scripts may share a name.
            migrationBuilder.CreateIndex(
                name: "IX_Scripts_Name",
                schema: "script",
                table: "Scripts",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_Scripts_SoftDeleted",
                schema: "script",
                table: "Scripts",
                column: "SoftDeleted");

            // Not unique: two versions can carry the same hash.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptVersions_ContentHash",
                schema: "script",
                table: "ScriptVersions",
                column: "ContentHash");

            migrationBuilder.CreateIndex(
                name: "IX_ScriptVersions_CreatedBy",
                schema: "script",
                table: "ScriptVersions",
                column: "CreatedBy");

            // Within one script and status, rows are ordered by Number, so the lowest or highest
            // version number with a given status is at one end of that index range.
            migrationBuilder.CreateIndex(
                name: "IX_ScriptVersions_OwnerScriptId_Status_Number",
                schema: "script",
                table: "ScriptVersions",
                columns: new[] { "OwnerScriptId", "Status", "Number" });

            migrationBuilder.CreateIndex(
                name: "IX_ScriptVersions_PublishedBy",
                schema: "script",
                table: "ScriptVersions",
                column: "PublishedBy");

            // Each result must name an existing version of the same script, and deleting that
            // version deletes its results. The name is exactly 63 characters, PostgreSQL's
            // identifier limit, and is used as written.
            migrationBuilder.AddForeignKey(
                name: "FK_ScriptExecutionResults_ScriptVersions_ScriptId_ScriptVersio~",
                schema: "script",
                table: "ScriptExecutionResults",
                columns: new[] { "ScriptId", "ScriptVersionNumber" },
                principalSchema: "script",
                principalTable: "ScriptVersions",
                principalColumns: new[] { "OwnerScriptId", "Number" },
                onDelete: ReferentialAction.Cascade);

            // A second cascade path on ScriptId alone, so deleting a script removes its results
            // directly as well as through its versions.
            migrationBuilder.AddForeignKey(
                name: "FK_ScriptExecutionResults_Scripts_ScriptId",
                schema: "script",
                table: "ScriptExecutionResults",
                column: "ScriptId",
                principalSchema: "script",
                principalTable: "Scripts",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Closes the cycle with ScriptVersions, which is why it comes last. Under PostgreSQL's
            // default MATCH SIMPLE a null PublishedVersionNumber skips the check, so unpublished
            // scripts are allowed. Script G with PublishedVersionNumber 3 requires row (G, 3), and
            // because Id is part of the key a script can only point at its own version.
            migrationBuilder.AddForeignKey(
                name: "FK_Scripts_ScriptVersions_Id_PublishedVersionNumber",
                schema: "script",
                table: "Scripts",
                columns: new[] { "Id", "PublishedVersionNumber" },
                principalSchema: "script",
                principalTable: "ScriptVersions",
                principalColumns: new[] { "OwnerScriptId", "Number" },
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Must run first: Scripts and ScriptVersions reference each other, so neither table
            // can be dropped while the other's constraint on it remains.
            migrationBuilder.DropForeignKey(
                name: "FK_Scripts_ScriptVersions_Id_PublishedVersionNumber",
                schema: "script",
                table: "Scripts");

            // The outbox has no relations, so its position in the drop order does not matter.
            migrationBuilder.DropTable(
                name: "CommandOutbox",
                schema: "script");

            // Dropped before ScriptVersions and Scripts because its foreign keys reference both.
            migrationBuilder.DropTable(
                name: "ScriptExecutionResults",
                schema: "script");

            // SeedsHistory has no relations, so it can be dropped at any point.
            migrationBuilder.DropTable(
                name: "SeedsHistory",
                schema: "script");

            // No longer referenced once the results table and the Scripts constraint are gone.
            migrationBuilder.DropTable(
                name: "ScriptVersions",
                schema: "script");

            // Safe only after ScriptVersions, whose foreign key pointed at Scripts.
            migrationBuilder.DropTable(
                name: "Scripts",
                schema: "script");

            // Dropped last because Scripts referenced it; the interoperability tables are left
            // untouched.
            migrationBuilder.DropTable(
                name: "ScriptCategories",
                schema: "script");
        }
    }
}
