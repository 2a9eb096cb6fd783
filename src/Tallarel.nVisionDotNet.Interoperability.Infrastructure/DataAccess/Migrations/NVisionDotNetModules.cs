/*
 * Brings the interoperability schema up to the current model in a single Up step. It first changes
 * the existing Users, Devices and Departments tables in place, adding required columns whose
 * defaults fill the rows already there. It then creates the CommandOutbox, UserDepartmentAccess
 * and UserSettings tables, and only after that the two partial indexes on CommandOutbox, which
 * need that table to exist. Every change targets the "interoperability" schema.
 */
using System;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Migrations
{
    /// <summary>
    /// What the nVisionDotNet modules need beyond the nVision Web initial schema, up to the model
    /// in InteroperabilityDbContextModelSnapshot: user roles and department access, user settings,
    /// device names and addresses, row versions and the command outbox.
    /// </summary>
    [DbContext(typeof(InteroperabilityDbContext))]
    [Migration("20250601000000_NVisionDotNetModules")]
    public partial class NVisionDotNetModules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the default changes, from 0 to 1: existing users keep their stored role, and
            // new rows that omit the column get 1.
            migrationBuilder.AlterColumn<int>(
                name: "UserRoleSd",
                schema: "interoperability",
                table: "Users",
                type: "integer",
                nullable: false,
                defaultValue: 1,
                oldClrType: typeof(int),
                oldType: "integer",
                oldDefaultValue: 0);

            // Adding a non-null column with a default fills every existing user with that default,
            // so after these steps all current users have false here, 0 in UserRoleNv and 2 in
            // UserRoleScript.
            migrationBuilder.AddColumn<bool>(
                name: "HasAccessToAllDepartments",
                schema: "interoperability",
                table: "Users",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "UserRoleNv",
                schema: "interoperability",
                table: "Users",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "UserRoleScript",
                schema: "interoperability",
                table: "Users",
                type: "integer",
                nullable: false,
                defaultValue: 2);

            // xmin of type xid is flagged as the row version, so EF Core uses it as the
            // concurrency token for Users; the same column is added to Devices and Departments
            // below.
            migrationBuilder.AddColumn<uint>(
                name: "xmin",
                schema: "interoperability",
                table: "Users",
                type: "xid",
                rowVersion: true,
                nullable: false,
                defaultValue: 0u);

            // Name becomes required; inserts that leave it out get an empty string.
            migrationBuilder.AlterColumn<string>(
                name: "Name",
                schema: "interoperability",
                table: "Devices",
                type: "text",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "text",
                oldNullable: true);

            // DeviceName, Dns and Ip are required text columns; existing devices start with an
            // empty string in each.
            migrationBuilder.AddColumn<string>(
                name: "DeviceName",
                schema: "interoperability",
                table: "Devices",
                type: "text",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Dns",
                schema: "interoperability",
                table: "Devices",
                type: "text",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Ip",
                schema: "interoperability",
                table: "Devices",
                type: "text",
                nullable: false,
                defaultValue: "");

            // Row version for Devices, as for Users above.
            migrationBuilder.AddColumn<uint>(
                name: "xmin",
                schema: "interoperability",
                table: "Devices",
                type: "xid",
                rowVersion: true,
                nullable: false,
                defaultValue: 0u);

            // Same change as for Devices.Name: Departments.Name becomes required with an
            // empty-string default.
            migrationBuilder.AlterColumn<string>(
                name: "Name",
                schema: "interoperability",
                table: "Departments",
                type: "text",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "text",
                oldNullable: true);

            // Row version for Departments, as for Users above.
            migrationBuilder.AddColumn<uint>(
                name: "xmin",
                schema: "interoperability",
                table: "Departments",
                type: "xid",
                rowVersion: true,
                nullable: false,
                defaultValue: 0u);

            // Id is an identity-by-default column, so the database numbers rows but still accepts
            // an explicit Id. CommandId, Timestamp, CommandType, RecipientModule, PartitionKey,
            // CommandStatus and Payload are required; the schedule, reservation, start, finish,
            // user and error columns may be null. The times are timestamp without time zone, so no
            // offset is stored with them.
            migrationBuilder.CreateTable(
                name: "CommandOutbox",
                schema: "interoperability",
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
                    // Rows are keyed by the generated Id, not by CommandId.
                    table.PrimaryKey("PK_CommandOutbox", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "UserDepartmentAccess",
                schema: "interoperability",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "integer", nullable: false),
                    DepartmentId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The pair is the key, so a user is listed for a department at most once;
                    // inserting the same pair twice fails with a key violation.
                    table.PrimaryKey("PK_UserDepartmentAccess", x => new { x.UserId, x.DepartmentId });
                    // Deleting a user removes its access rows through the cascade; only UserId
                    // references another table.
                    table.ForeignKey(
                        name: "FK_UserDepartmentAccess_Users_UserId",
                        column: x => x.UserId,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Per-user key/value settings; Key is limited to 200 characters, Value is unbounded
            // text.
            migrationBuilder.CreateTable(
                name: "UserSettings",
                schema: "interoperability",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "integer", nullable: false),
                    Key = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    Value = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    // One value per user and key: saving an existing key has to update the row,
                    // since a second insert violates this key.
                    table.PrimaryKey("PK_UserSettings", x => new { x.UserId, x.Key });
                    // Settings are removed along with their user.
                    table.ForeignKey(
                        name: "FK_UserSettings_Users_UserId",
                        column: x => x.UserId,
                        principalSchema: "interoperability",
                        principalTable: "Users",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A partial index: only rows whose CommandStatus is 2 or 3 are indexed, by
            // ReservedUntil, keeping rows in any other status out of it.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ReservedUntil",
                schema: "interoperability",
                table: "CommandOutbox",
                column: "ReservedUntil",
                filter: "\"CommandStatus\" IN (2, 3)");

            // Partial index over rows with CommandStatus 1, ordered by ScheduledSendTime with
            // nulls first, so rows without a scheduled time come first in an ascending scan of the
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_CommandOutbox_ScheduledSendTime",
                schema: "interoperability",
                table: "CommandOutbox",
                column: "ScheduledSendTime",
                filter: "\"CommandStatus\" = 1")
                .Annotation("Npgsql:IndexNullSortOrder", new[] { NullSortOrder.NullsFirst });
        }
    }
}
