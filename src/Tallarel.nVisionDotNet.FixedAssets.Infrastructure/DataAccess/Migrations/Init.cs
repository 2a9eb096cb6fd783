/*
 * Creates the fixedasset schema with two tables, the command outbox and the fixed assets, and
 * their indexes, in a single Up step. The outbox matches the mapping that AddCommandsTableMapping
 * builds. Fixed-asset rows point at users, devices and departments in the interoperability schema,
 * and those tables must already exist, or creating the foreign keys fails.
 */
using System;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Migrations
{
    /// <summary>
    /// The fixedasset schema: fixed assets and the command outbox. Statuses, types and type folders
    /// are nVision's views (view_fa_*), read but not created here.
    /// </summary>
    [DbContext(typeof(FixedAssetDbContext))]
    [Migration("20250601000000_Init")]
    public partial class Init : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // EnsureSchema creates the schema only if it is absent, so a database that already has
            // it does not fail here.
            migrationBuilder.EnsureSchema(
                name: "fixedasset");

            // The outbox Id is an identity column generated by default, so explicit values are
            // still accepted, matching UseIdentityByDefaultColumn in the model builder. The time
            // columns are timestamp without time zone and hold no offset, so all writers must use
            // one clock, and Npgsql rejects DateTime values of kind Utc for this type.
            migrationBuilder.CreateTable(
                name: "CommandOutbox",
                schema: "fixedasset",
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
                    // The key name follows the PK_{table} convention that the model and later
                    // migrations expect.
                    table.PrimaryKey("PK_CommandOutbox", x => x.Id);
                });

            // FixedAssets.Id has no value-generation annotation, so ids are supplied on insert and
            // not generated by the database. Deleted defaults to false. xmin is PostgreSQL's
            // system transaction id used as a row version, so a save based on a stale read fails
            // with a concurrency conflict instead of overwriting.
            migrationBuilder.CreateTable(
                name: "FixedAssets",
                schema: "fixedasset",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: false),
                    TypeId = table.Column<int>(type: "integer", nullable: false),
                    StatusId = table.Column<int>(type: "integer", nullable: false),
                    ResponsibleUserId = table.Column<int>(type: "integer", nullable: true),
                    OwnerHostId = table.Column<int>(type: "integer", nullable: true),
                    OwnerDepartmentId = table.Column<int>(type: "integer", nullable: true),
                    SerialNumber = table.Column<string>(type: "text", nullable: true),
                    InventoryNumber = table.Column<string>(type: "text", nullable: true),
                    Deleted = table.Column<bool>(type: "boolean", nullable: false, defaultValue: false),
                    xmin = table.Column<uint>(type: "xid", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FixedAssets", x => x.Id);
                    // All three references are nullable and use SET NULL, so deleting the
                    // referenced row clears the column and keeps the asset.
                    table.ForeignKey(
                        name: "FK_FixedAssets_Departments_OwnerDepartmentId",
                        column: x => x.OwnerDepartmentId,
                        principalSchema: "interoperability",
                        principalTable: "Departments",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // For example, deleting device 7 from interoperability.Devices turns
                    // OwnerHostId 7 into null on every fixed asset that had it.
                    table.ForeignKey(
                        name: "FK_FixedAssets_Devices_OwnerHostId",
                        column: x => x.OwnerHostId,
                        principalSchema: "interoperability",
                        principalTable: "Devices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Same rule for the responsible user.
                    table.ForeignKey(
                        name: "FK_FixedAssets_Users_ResponsibleUserId",
                        column: x => x.ResponsibleUserId,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Partial index over ReservedUntil covering only rows whose CommandStatus is 2 or 3;
            // its filter text must match the model builder's HasFilter exactly.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ReservedUntil",
                schema: "fixedasset",
                table: "CommandOutbox",
                column: "ReservedUntil",
                filter: "\"CommandStatus\" IN (2, 3)");

            // Partial index over ScheduledSendTime for CommandStatus 1, with null send times
            // sorted first in the index.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ScheduledSendTime",
                schema: "fixedasset",
                table: "CommandOutbox",
                column: "ScheduledSendTime",
                filter: "\"CommandStatus\" = 1")
                .Annotation("Npgsql:IndexNullSortOrder", new[] { NullSortOrder.NullsFirst });

            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_Deleted",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "Deleted");

            // PostgreSQL does not index foreign-key columns by itself, so these indexes back
            // lookups by owner and the SET NULL checks when a referenced row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_OwnerDepartmentId",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "OwnerDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_OwnerHostId",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "OwnerHostId");

            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_ResponsibleUserId",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "ResponsibleUserId");

            // StatusId and TypeId are indexed, but no foreign key constrains them, so the database
            // accepts any value.
            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_StatusId",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "StatusId");

            migrationBuilder.CreateIndex(
                name: "IX_FixedAssets_TypeId",
                schema: "fixedasset",
                table: "FixedAssets",
                column: "TypeId");
        }
    }
}
