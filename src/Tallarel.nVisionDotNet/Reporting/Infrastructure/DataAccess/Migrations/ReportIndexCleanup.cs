/*
 * Replaces the index set on the dotnet.Reports table and records the full model the context maps
 * to once that change is in place. Up drops fifteen Reports indexes and then creates thirteen,
 * most of them PostgreSQL partial indexes that hold only rows whose SoftDeleted flag is false.
 * Down drops those thirteen and rebuilds the original fifteen without filters, so the two methods
 * mirror each other name for name. BuildTargetModel restates every entity, key, index and
 * relationship as they stand after Up, and it creates no database objects itself. Both Up and Down
 * drop before they create, because eleven index names appear in both the old and the new set.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20261112221825_ReportIndexCleanup")]
    public class ReportIndexCleanup : Migration
    {
        /// <summary>
        /// Moves Reports from plain indexes to partial ones. All fifteen drops run before any
        /// create: IX_Reports_CanceledBy and ten other names are dropped and then created again
        /// under the same name, and PostgreSQL index names must be unique within a schema, so
        /// creating first would fail with a name clash. In net effect, IX_Reports_SoftDeleted and
        /// IX_Reports_Trigger disappear with no replacement. IX_Reports_GenerationStatus gives way
        /// to IX_Reports_GenerationStatus_InProgress, and IX_Reports_ScheduleId_GenerationStatus
        /// gives way to IX_Reports_ScheduleId_ScheduleTime.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The schema is passed on every call even though the model's default schema is also
            // dotnet, so the generated SQL names dotnet explicitly rather than relying on the
            // connection's search path.
            migrationBuilder.DropIndex(
                name: "IX_Reports_CanceledBy",
                table: "Reports",
                schema: "dotnet");

            // PostgreSQL's DROP INDEX takes only the schema-qualified index name; the table
            // argument is kept for EF's own bookkeeping of the operation.
            migrationBuilder.DropIndex(
                name: "IX_Reports_CompletedDate",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_CreatedBy",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_CreatedDate",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_DeliveryEmailId",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_DeliveryStatus",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_FileId",
                table: "Reports",
                schema: "dotnet");

            // Removes the index over every GenerationStatus value; its replacement, created
            // further down, keeps only rows whose status is 1 or 2.
            migrationBuilder.DropIndex(
                name: "IX_Reports_GenerationStatus",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_NeedsAttention",
                table: "Reports",
                schema: "dotnet");

            // The (ScheduleId, GenerationStatus) pair is not recreated. The create steps add a
            // (ScheduleId, ScheduleTime) pair instead, and the unique
            // IX_Reports_ScheduleId_Planned on ScheduleId, which the target model keeps, is
            // touched by neither Up nor Down.
            migrationBuilder.DropIndex(
                name: "IX_Reports_ScheduleId_GenerationStatus",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_ScheduleTime",
                table: "Reports",
                schema: "dotnet");

            // No index on SoftDeleted alone is created afterwards. The flag instead appears inside
            // the filters of the new indexes, which leave soft-deleted rows out rather than
            // indexing the flag itself.
            migrationBuilder.DropIndex(
                name: "IX_Reports_SoftDeleted",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_TemplateId",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_TemplateVersionId",
                table: "Reports",
                schema: "dotnet");

            // IX_Reports_Trigger is removed with nothing taking its place in Up; only Down brings
            // it back.
            migrationBuilder.DropIndex(
                name: "IX_Reports_Trigger",
                table: "Reports",
                schema: "dotnet");

            // The filter makes this a partial index holding only rows where SoftDeleted is false.
            // The PostgreSQL planner uses a partial index only when a query's WHERE clause implies
            // its predicate, so a lookup by CanceledBy that does not also exclude soft-deleted
            // rows cannot use it. Column names inside the filter are double-quoted because Npgsql
            // creates the mixed-case columns with quoted names, and PostgreSQL folds unquoted
            // identifiers to lower case.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_CanceledBy",
                table: "Reports",
                column: "CanceledBy",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // CompletedDate is nullable, and a PostgreSQL btree stores nulls too, so live reports
            // with no completion date still get an entry. Example: with four reports, one
            // soft-deleted and one not yet completed, this index holds three entries, one of them
            // under a null key.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_CompletedDate",
                table: "Reports",
                column: "CompletedDate",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // CreatedBy, like CanceledBy, is a nullable integer key to Users; since the filter
            // tests only SoftDeleted, live rows with a null creator are indexed as well.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedBy",
                table: "Reports",
                column: "CreatedBy",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedDate",
                table: "Reports",
                column: "CreatedDate",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // DeliveryEmailId is a text column, so this is a btree over text values; rows with a
            // null id are kept as long as they are live.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryEmailId",
                table: "Reports",
                column: "DeliveryEmailId",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // DeliveryStatus is a non-null integer, so each live report contributes exactly one
            // entry here; unlike the GenerationStatus index below, nothing narrows it by status
            // value.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryStatus",
                table: "Reports",
                column: "DeliveryStatus",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // Unlike the other new indexes, this filter ignores SoftDeleted and keeps every row
            // that points at a file, soft-deleted or not, while rows with a null FileId add no
            // entry. The FileId foreign key is declared with SetNull, so deleting a ReportFile
            // makes the database find and clear the referencing Reports rows. Every such row has a
            // non-null FileId and is therefore in this index.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_FileId",
                table: "Reports",
                column: "FileId",
                schema: "dotnet",
                filter: "\"FileId\" IS NOT NULL");

            // Only rows whose GenerationStatus is 1 or 2 and whose SoftDeleted is false enter this
            // index, so its size follows the count of such rows rather than the table. Example: a
            // live report with status 0 or 3 is absent. A query can use the index only when its
            // WHERE clause implies both conditions, as GenerationStatus = 1 AND NOT SoftDeleted
            // does. The new name keeps it apart from the IX_Reports_GenerationStatus that Down
            // recreates.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_GenerationStatus_InProgress",
                table: "Reports",
                column: "GenerationStatus",
                schema: "dotnet",
                filter: "\"GenerationStatus\" IN (1, 2) AND NOT \"SoftDeleted\"");

            // NeedsAttention is a boolean, so this index holds live rows under just two key
            // values.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_NeedsAttention",
                table: "Reports",
                column: "NeedsAttention",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // The btree sorts by ScheduleId first and by ScheduleTime within each schedule. It
            // therefore serves lookups by ScheduleId alone, or by ScheduleId plus a ScheduleTime
            // range, but not a search on ScheduleTime alone, which IX_Reports_ScheduleTime covers.
            // Live reports with a null ScheduleId are still stored, grouped under the null key.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleId_ScheduleTime",
                table: "Reports",
                columns: new[] { "ScheduleId", "ScheduleTime" },
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // ScheduleTime is non-null, so each live report has one entry; ScheduleTime ranges
            // that do not start from a schedule id fall to this index rather than the composite
            // one above.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleTime",
                table: "Reports",
                column: "ScheduleTime",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateId",
                table: "Reports",
                column: "TemplateId",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");

            // TemplateVersionId is nullable, so live reports without a version are indexed under a
            // null key.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateVersionId",
                table: "Reports",
                column: "TemplateVersionId",
                schema: "dotnet",
                filter: "NOT \"SoftDeleted\"");
        }

        /// <summary>
        /// Reverses Up on rollback. It first drops the thirteen indexes Up created, then recreates
        /// the fifteen that Up dropped, this time without any filter, so every row, soft-deleted or
        /// not, is indexed again. The drops must come first for the same reason as in Up: eleven
        /// names are shared between the two sets. IX_Reports_ScheduleId_Planned is left as it is.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_Reports_CanceledBy",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_CompletedDate",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_CreatedBy",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_CreatedDate",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_DeliveryEmailId",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_DeliveryStatus",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_FileId",
                table: "Reports",
                schema: "dotnet");

            // This name and IX_Reports_ScheduleId_ScheduleTime exist only after Up, and Down runs
            // only for an applied migration, so both drops find their index.
            migrationBuilder.DropIndex(
                name: "IX_Reports_GenerationStatus_InProgress",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_NeedsAttention",
                table: "Reports",
                schema: "dotnet");

            // The (ScheduleId, ScheduleTime) pair has no counterpart among the indexes Down
            // recreates.
            migrationBuilder.DropIndex(
                name: "IX_Reports_ScheduleId_ScheduleTime",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_ScheduleTime",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_TemplateId",
                table: "Reports",
                schema: "dotnet");

            migrationBuilder.DropIndex(
                name: "IX_Reports_TemplateVersionId",
                table: "Reports",
                schema: "dotnet");

            // Calling CreateIndex with no filter argument produces an ordinary full index over all
            // rows, matching what Up dropped under this name.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_CanceledBy",
                table: "Reports",
                column: "CanceledBy",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CompletedDate",
                table: "Reports",
                column: "CompletedDate",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedBy",
                table: "Reports",
                column: "CreatedBy",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_CreatedDate",
                table: "Reports",
                column: "CreatedDate",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryEmailId",
                table: "Reports",
                column: "DeliveryEmailId",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_DeliveryStatus",
                table: "Reports",
                column: "DeliveryStatus",
                schema: "dotnet");

            // Without the IS NOT NULL filter, reports that have no file are indexed again under a
            // null key.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_FileId",
                table: "Reports",
                column: "FileId",
                schema: "dotnet");

            // Restores an index covering every GenerationStatus value, not only 1 and 2, and every
            // row regardless of SoftDeleted.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_GenerationStatus",
                table: "Reports",
                column: "GenerationStatus",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_NeedsAttention",
                table: "Reports",
                column: "NeedsAttention",
                schema: "dotnet");

            // Restores the (ScheduleId, GenerationStatus) pair, whose btree orders by ScheduleId
            // and then by status within each schedule.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleId_GenerationStatus",
                table: "Reports",
                columns: new[] { "ScheduleId", "GenerationStatus" },
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_ScheduleTime",
                table: "Reports",
                column: "ScheduleTime",
                schema: "dotnet");

            // Recreates the index on SoftDeleted alone, the column that Up's filters use in place
            // of a separate index.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_SoftDeleted",
                table: "Reports",
                column: "SoftDeleted",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateId",
                table: "Reports",
                column: "TemplateId",
                schema: "dotnet");

            migrationBuilder.CreateIndex(
                name: "IX_Reports_TemplateVersionId",
                table: "Reports",
                column: "TemplateVersionId",
                schema: "dotnet");

            // IX_Reports_Trigger comes back only here; Up removes it without a replacement.
            migrationBuilder.CreateIndex(
                name: "IX_Reports_Trigger",
                table: "Reports",
                column: "Trigger",
                schema: "dotnet");
        }

        /// <summary>
        /// Entity types are named by string here, so this code needs no reference to the CLR
        /// classes. Properties, keys, indexes and relationships are restated in full rather than as
        /// a difference from the previous model. The Reports indexes at the end describe the state
        /// Up leaves behind.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasDefaultSchema("dotnet")
                .HasAnnotation("ProductVersion", "10.0.14")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Integer keys that are generated on add become PostgreSQL identity columns declared
            // GENERATED BY DEFAULT, which still accept an explicitly supplied value, unlike
            // GENERATED ALWAYS.
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            // CommandRow maps the CommandOutbox table and is the only entity here whose integer
            // key is generated on add, so its Id is the one identity column in the model. The User
            // and UserGroup integer keys carry no value generation.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands.CommandRow", b =>
                {
                    // ValueGeneratedOnAdd together with UseIdentityByDefaultColumn on the
                    // following call makes the database assign Id on insert, and EF reads the
                    // assigned value back after saving.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    b.Property<Guid>("CommandId")
                        .HasColumnType("uuid");

                    // CommandStatus is a plain integer that the two filtered indexes below compare
                    // with the literals 1, 2 and 3, so changing how statuses are numbered changes
                    // which rows those indexes hold.
                    b.Property<int>("CommandStatus")
                        .HasColumnType("integer");

                    b.Property<string>("CommandType")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("ErrorMessage")
                        .HasColumnType("text");

                    // timestamp without time zone stores no offset, so which clock a stored value
                    // refers to depends on the code that writes it; every DateTime column in this
                    // model uses this type.
                    b.Property<DateTime?>("FinishedAt")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("PartitionKey")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("Payload")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("RecipientModule")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<DateTime?>("ReservedAt")
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime?>("ReservedUntil")
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime?>("ScheduledSendTime")
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime?>("StartedAt")
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("timestamp without time zone");

                    // UserId has no relationship declared, so the database does not check it
                    // against Users.
                    b.Property<int?>("UserId")
                        .HasColumnType("integer");

                    b.HasKey("Id");

                    // Partial index on ReservedUntil for rows whose CommandStatus is 2 or 3. A row
                    // with CommandStatus 1 is absent even if it has a ReservedUntil value, and a
                    // query uses this index only when its condition implies CommandStatus IN (2,
                    // 3).
                    b.HasIndex("ReservedUntil")
                        .HasFilter("\"CommandStatus\" IN (2, 3)");

                    b.HasIndex("ScheduledSendTime")
                        .HasFilter("\"CommandStatus\" = 1");

                    // HasIndex("ScheduledSendTime") here returns the index configured just above
                    // rather than a second one, because EF identifies an unnamed index by its
                    // columns; the CommandStatus = 1 filter and the null order therefore describe
                    // one index. NullsFirst puts rows with no ScheduledSendTime ahead of every
                    // dated row, whereas an ascending PostgreSQL btree places nulls last by
                    // default.
                    NpgsqlIndexBuilderExtensions.HasNullSortOrder(b.HasIndex("ScheduledSendTime"), new[] { NullSortOrder.NullsFirst });

                    b.ToTable("CommandOutbox", "dotnet");
                });

            // HasColumnOrder fixes column positions only when a table is created; it does not
            // reorder an existing table. The five single-column indexes below back lookups by
            // creator, date, entity id, entity type and name.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.EventLogs.EventLog", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    // Unlike most CreatedBy columns in this model, EventLog's has no relationship
                    // to Users, so any integer or null is accepted.
                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<string>("Data")
                        .HasColumnType("text")
                        .HasColumnOrder(7);

                    b.Property<Guid>("EntityId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(5);

                    // character varying(1000) makes PostgreSQL reject a longer value unless the
                    // excess characters are all spaces. EntityName is the only one of the four
                    // length-limited strings here that may be null.
                    b.Property<string>("EntityName")
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(6);

                    b.Property<string>("EntityType")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(4);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(8);

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(3);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("CreatedDate");

                    b.HasIndex("EntityId");

                    b.HasIndex("EntityType");

                    b.HasIndex("Name");

                    b.ToTable("EventLogs", "dotnet");
                });

            // Each favorite links a user to a template and optionally to a schedule. Both
            // composite indexes start with UserId, so one user's favorites can be found by UserId
            // alone or together with a schedule or template id. Neither index is unique, so the
            // same (UserId, TemplateId) pair can be stored twice.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.FavoriteReports.FavoriteReport", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(4);

                    b.Property<Guid?>("ScheduleId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(3);

                    b.Property<Guid>("TemplateId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(2);

                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnOrder(1);

                    b.HasKey("Id");

                    b.HasIndex("ScheduleId");

                    b.HasIndex("TemplateId");

                    b.HasIndex("UserId", "ScheduleId");

                    b.HasIndex("UserId", "TemplateId");

                    b.ToTable("FavoriteReports", "dotnet");
                });

            // The (TemplateId, Name) index is not unique, so two parameter sets for one template
            // may share a name as far as the database is concerned.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportParameterSets.ReportParameterSet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(5);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(6);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType("character varying(200)")
                        .HasColumnOrder(2);

                    b.Property<string>("ParametersJson")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnOrder(3);

                    // Unlike ReportTemplate's column of the same name, this one has no database
                    // default, so whatever integer the entity carries, 0 included, is written.
                    b.Property<int>("ParametersSchemaVersion")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<Guid>("TemplateId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(1);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(7);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(8);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("UpdatedBy");

                    b.HasIndex("TemplateId", "Name");

                    b.ToTable("ReportParameterSets", "dotnet");
                });

            // Schedule names are indexed alone and together with TemplateId, and neither index is
            // unique or filtered by SoftDeleted.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(10);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(11);

                    // Cron is stored as text of at most 100 characters; nothing in this mapping
                    // checks its syntax.
                    b.Property<string>("Cron")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    b.Property<string>("Description")
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(3);

                    b.Property<int>("FileFormat")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType("character varying(200)")
                        .HasColumnOrder(2);

                    b.Property<string>("ParametersJson")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnOrder(8);

                    b.Property<int>("ParametersSchemaVersion")
                        .HasColumnType("integer")
                        .HasColumnOrder(9);

                    b.Property<string>("RecipientsJson")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnOrder(7);

                    // The database default is false, and EF treats the property as generated on
                    // insert. Because false is also the CLR default of bool, EF leaves the column
                    // out of an INSERT when the property is false and the database fills in false;
                    // when it is true, EF sends true. The stored value matches the property either
                    // way.
                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasColumnOrder(14)
                        .HasDefaultValue(false);

                    b.Property<DateTime>("StartDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(6);

                    b.Property<Guid>("TemplateId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(1);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(12);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(13);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("Name");

                    b.HasIndex("UpdatedBy");

                    b.HasIndex("TemplateId", "Name");

                    b.ToTable("ReportSchedules", "dotnet");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<string>("Code")
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(9);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<bool>("IsPredefined")
                        .HasColumnType("boolean")
                        .HasColumnOrder(10);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    // A null ParentId marks a folder with no parent; the self-referencing key
                    // declared further down uses Restrict.
                    b.Property<Guid?>("ParentId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(7);

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasColumnOrder(8)
                        .HasDefaultValue(false);

                    b.Property<Guid>("SpaceId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(6);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(3);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("ParentId");

                    b.HasIndex("SpaceId");

                    b.HasIndex("UpdatedBy");

                    // Folder names are unique per space and parent among rows whose SoftDeleted is
                    // false, so a soft-deleted folder's name can be reused. PostgreSQL treats
                    // nulls as distinct in a unique index, so two live folders with equal Name and
                    // SpaceId and a null ParentId do not conflict. Example: two rows (Reports, S1,
                    // null) are both accepted, while a second live (Reports, S1, P1) is rejected.
                    b.HasIndex("Name", "SpaceId", "ParentId")
                        .IsUnique()
                        .HasFilter("\"SoftDeleted\" = False");

                    b.ToTable("ReportTemplateFolders", "dotnet");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<string>("Code")
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(8);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<string>("Description")
                        .HasMaxLength(500)
                        .HasColumnType("character varying(500)")
                        .HasColumnOrder(11);

                    b.Property<bool>("IsActive")
                        .HasColumnType("boolean")
                        .HasColumnOrder(12);

                    b.Property<bool>("IsPredefined")
                        .HasColumnType("boolean")
                        .HasColumnOrder(9);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    b.Property<int?>("PredefinedSpaceType")
                        .HasColumnType("integer")
                        .HasColumnOrder(10);

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasColumnOrder(7)
                        .HasDefaultValue(false);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(3);

                    b.Property<string>("Visibility")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("character varying(20)")
                        .HasColumnOrder(6);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    // Space names are unique among live spaces. For a non-null boolean the filter
                    // "SoftDeleted" = False selects the same rows as the NOT "SoftDeleted" form
                    // used on Reports.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasFilter("\"SoftDeleted\" = False");

                    b.HasIndex("UpdatedBy");

                    b.ToTable("ReportTemplateSpaces", "dotnet");
                });

            // Join rows between a space and user group ids. The composite key blocks a duplicate
            // pair, and because it starts with ReportTemplateSpaceId it also serves lookups by
            // space. No relationship to UserGroup is declared, so the database does not check that
            // a UserGroupId exists.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpaceUserGroup", b =>
                {
                    b.Property<Guid>("ReportTemplateSpaceId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnOrder(1);

                    b.HasKey("ReportTemplateSpaceId", "UserGroupId");

                    b.ToTable("ReportTemplateSpaceUserGroups", "dotnet");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<string>("Description")
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(10);

                    b.Property<Guid>("FolderId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(8);

                    b.Property<bool>("IsActive")
                        .HasColumnType("boolean")
                        .HasColumnOrder(14);

                    b.Property<bool>("IsPredefined")
                        .HasColumnType("boolean")
                        .HasColumnOrder(9);

                    b.Property<byte[]>("LayoutData")
                        .IsRequired()
                        .HasColumnType("bytea")
                        .HasColumnOrder(7);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(6);

                    // The database default of 1 combines with ValueGeneratedOnAdd: EF omits the
                    // column on insert when the property holds the CLR default 0, so the row gets
                    // 1, and any other value is sent as is. Example: a new template with
                    // ParametersSchemaVersion 0 is stored with 1, while one with 3 is stored with
                    // 3.
                    b.Property<int>("ParametersSchemaVersion")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnOrder(12)
                        .HasDefaultValue(1);

                    b.Property<int?>("PredefinedSpaceType")
                        .HasColumnType("integer")
                        .HasColumnOrder(13);

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasColumnOrder(11)
                        .HasDefaultValue(false);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(3);

                    b.Property<string>("Url")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("FolderId");

                    // ReportTemplates keeps its plain index on SoftDeleted; Up changes indexes on
                    // Reports only.
                    b.HasIndex("SoftDeleted");

                    b.HasIndex("UpdatedBy");

                    // Url is unique over all rows with no soft-delete filter, so a soft-deleted
                    // template still holds its Url and no new template can take it.
                    b.HasIndex("Url")
                        .IsUnique();

                    b.HasIndex("FolderId", "Name");

                    b.ToTable("ReportTemplates", "dotnet");
                });

            // Id has no value generation configured, so the code creating a version must set it
            // before saving. The unique (ReportTemplateId, Number) index lets each template hold a
            // given number once; a second version 2 for the same template fails the insert.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplateVersion", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<byte[]>("LayoutData")
                        .IsRequired()
                        .HasColumnType("bytea")
                        .HasColumnOrder(5);

                    b.Property<int>("Number")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<Guid>("ReportTemplateId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(3);

                    b.HasKey("Id");

                    b.HasIndex("ReportTemplateId", "Number")
                        .IsUnique();

                    b.ToTable("ReportTemplateVersions", "dotnet");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.Report", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<int?>("CanceledBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(5);

                    b.Property<DateTime?>("CompletedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(10);

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(8);

                    b.Property<DateTime?>("DeliveredDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(11);

                    b.Property<string>("DeliveryEmailId")
                        .HasColumnType("text")
                        .HasColumnOrder(20);

                    b.Property<string>("DeliveryErrorMessage")
                        .HasColumnType("text")
                        .HasColumnOrder(15);

                    b.Property<DateTime?>("DeliveryQueuedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(21);

                    b.Property<int>("DeliveryStatus")
                        .HasColumnType("integer")
                        .HasColumnOrder(14);

                    b.Property<string>("EmailAddressesJson")
                        .HasColumnType("text");

                    b.Property<int>("FileFormat")
                        .HasColumnType("integer")
                        .HasColumnOrder(16);

                    b.Property<Guid?>("FileId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(6);

                    b.Property<string>("GenerationErrorMessage")
                        .HasColumnType("text")
                        .HasColumnOrder(13);

                    // GenerationStatus is stored as a plain integer compared with the literals 0,
                    // 1 and 2 in the index filters below, so renumbering its values in code would
                    // change which rows those indexes hold.
                    b.Property<int>("GenerationStatus")
                        .HasColumnType("integer")
                        .HasColumnOrder(12);

                    b.Property<bool>("NeedsAttention")
                        .HasColumnType("boolean")
                        .HasColumnOrder(17);

                    b.Property<string>("ParametersJson")
                        .HasColumnType("text")
                        .HasColumnOrder(18);

                    b.Property<Guid?>("ScheduleId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(3);

                    b.Property<DateTime>("ScheduleTime")
                        .HasColumnType("timestamp without time zone");

                    // Same default handling as SoftDeleted on ReportSchedule: a false property is
                    // left to the database default, and a true one is sent explicitly.
                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasColumnOrder(19)
                        .HasDefaultValue(false);

                    b.Property<DateTime?>("StartedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(9);

                    b.Property<Guid>("TemplateId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(1);

                    b.Property<Guid?>("TemplateVersionId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(2);

                    b.Property<int>("Trigger")
                        .HasColumnType("integer")
                        .HasColumnOrder(7);

                    // Version maps to PostgreSQL's xmin system column, which holds the id of the
                    // transaction that last wrote the row, so no migration creates it. As a
                    // concurrency token it is added to the WHERE clause of EF's UPDATE and DELETE
                    // for a Report. If another transaction changed the row since it was read, xmin
                    // differs, zero rows match, and EF throws DbUpdateConcurrencyException.
                    // ValueGeneratedOnAddOrUpdate makes EF read the new value back after each
                    // save.
                    b.Property<uint>("Version")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("xid")
                        .HasColumnName("xmin");

                    b.HasKey("Id");

                    b.HasIndex("CanceledBy")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("CompletedDate")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("CreatedBy")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("CreatedDate")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("DeliveryEmailId")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("DeliveryStatus")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("FileId")
                        .HasFilter("\"FileId\" IS NOT NULL");

                    b.HasIndex("NeedsAttention")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("ScheduleTime")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("TemplateId")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("TemplateVersionId")
                        .HasFilter("NOT \"SoftDeleted\"");

                    b.HasIndex("ScheduleId", "ScheduleTime")
                        .HasFilter("NOT \"SoftDeleted\"");

                    // The explicit name replaces the IX_Reports_GenerationStatus name EF would
                    // derive from the column, matching the index Up creates and keeping it
                    // distinct from the one Down restores.
                    b.HasIndex(new[] { "GenerationStatus" }, "IX_Reports_GenerationStatus_InProgress")
                        .HasFilter("\"GenerationStatus\" IN (1, 2) AND NOT \"SoftDeleted\"");

                    // Unique index on ScheduleId restricted to rows whose GenerationStatus is 0,
                    // so each schedule can have at most one such row. Example: a schedule may have
                    // any number of reports in status 1 or 3, but a second status-0 report for it
                    // is rejected. Rows with a null ScheduleId are never in conflict, since nulls
                    // count as distinct.
                    b.HasIndex(new[] { "ScheduleId" }, "IX_Reports_ScheduleId_Planned")
                        .IsUnique()
                        .HasFilter("\"GenerationStatus\" = 0");

                    b.ToTable("Reports", "dotnet");
                });

            // As with ReportTemplateVersion, Id has no value generation, so the code storing a
            // file sets it. FileSizeBytes is a separate bigint column, and nothing in the mapping
            // ties it to the length of Data.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.ReportFile", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("uuid")
                        .HasColumnOrder(0);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(4);

                    b.Property<byte[]>("Data")
                        .IsRequired()
                        .HasColumnType("bytea")
                        .HasColumnOrder(3);

                    b.Property<string>("FileName")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("character varying(512)")
                        .HasColumnOrder(1);

                    b.Property<long>("FileSizeBytes")
                        .HasColumnType("bigint")
                        .HasColumnOrder(2);

                    b.HasKey("Id");

                    b.HasIndex("CreatedDate");

                    b.ToTable("ReportFiles", "dotnet");
                });

            // The Users, UserAllGroup and UserGroup types live in the interoperability schema and
            // are excluded from migrations. EF maps them for queries and as foreign-key targets,
            // but no migration creates, alters or drops these tables, so their mapped columns must
            // match the existing tables.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.User", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<string>("Email")
                        .HasColumnType("text");

                    b.Property<string>("FullName")
                        .HasColumnType("text");

                    b.Property<string>("UserName")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("Users", "interoperability", t => t.ExcludeFromMigrations());
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.UserAllGroup", b =>
                {
                    // HasColumnName maps these properties to the User_Id and UserGroup_Id columns.
                    // The composite key lets a user appear once per group.
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id");

                    b.HasKey("UserId", "UserGroupId");

                    b.ToTable("UserAllGroups", "interoperability", t => t.ExcludeFromMigrations());
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.UserGroup", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("UserGroups", "interoperability", t => t.ExcludeFromMigrations());
                });

            // Keyed by a SeedId of at most 200 characters, so recording the same seed id twice
            // violates the primary key.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common.SeedsHistory", b =>
                {
                    b.Property<string>("SeedId")
                        .HasMaxLength(200)
                        .HasColumnType("character varying(200)")
                        .HasColumnOrder(0);

                    b.Property<DateTime>("SeedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.HasKey("SeedId");

                    b.ToTable("SeedsHistory", "dotnet");
                });

            // The key is the Version timestamp itself, so two rows with the same Version value
            // cannot coexist.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting.ViewsMigrationsHistory", b =>
                {
                    b.Property<DateTime>("Version")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(0);

                    b.Property<DateTime>("MigrationDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.HasKey("Version");

                    b.ToTable("ViewsMigrationsHistory", "dotnet");
                });

            // All three keys cascade, so deleting a schedule, template or user row deletes the
            // favorites that refer to it. ScheduleId is nullable, so favorites without a schedule
            // are unaffected by schedule deletes.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.FavoriteReports.FavoriteReport", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", "Schedule")
                        .WithMany()
                        .HasForeignKey("ScheduleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", "Template")
                        .WithMany()
                        .HasForeignKey("TemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The User relationship has no navigation property on FavoriteReport, only the
                    // UserId key.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Schedule");

                    b.Navigation("Template");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportParameterSets.ReportParameterSet", b =>
                {
                    // Restrict makes the database refuse to delete a user or template while a
                    // parameter set still refers to it, and EF neither cascades nor nulls out
                    // those dependents.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", "Template")
                        .WithMany()
                        .HasForeignKey("TemplateId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "UpdatedByUser")
                        .WithMany()
                        .HasForeignKey("UpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CreatedByUser");

                    b.Navigation("Template");

                    b.Navigation("UpdatedByUser");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", "Template")
                        .WithMany()
                        .HasForeignKey("TemplateId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "UpdatedByUser")
                        .WithMany()
                        .HasForeignKey("UpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CreatedByUser");

                    b.Navigation("Template");

                    b.Navigation("UpdatedByUser");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    // With Restrict on the self-reference, a folder that still has child folders
                    // cannot be deleted until they are moved or removed. Likewise, a space cannot
                    // be deleted while folders point at it.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", "Space")
                        .WithMany()
                        .HasForeignKey("SpaceId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "UpdatedByUser")
                        .WithMany()
                        .HasForeignKey("UpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CreatedByUser");

                    b.Navigation("Parent");

                    b.Navigation("Space");

                    b.Navigation("UpdatedByUser");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "UpdatedByUser")
                        .WithMany()
                        .HasForeignKey("UpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CreatedByUser");

                    b.Navigation("UpdatedByUser");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpaceUserGroup", b =>
                {
                    // Deleting a space removes its user-group rows by cascade;
                    // WithMany("UserGroups") names the collection on ReportTemplateSpace that
                    // lists them.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", null)
                        .WithMany("UserGroups")
                        .HasForeignKey("ReportTemplateSpaceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", "Folder")
                        .WithMany()
                        .HasForeignKey("FolderId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "UpdatedByUser")
                        .WithMany()
                        .HasForeignKey("UpdatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CreatedByUser");

                    b.Navigation("Folder");

                    b.Navigation("UpdatedByUser");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplateVersion", b =>
                {
                    // Versions are deleted along with their template, but Report.TemplateVersionId
                    // uses Restrict. Example: given template T with version V and a report
                    // referencing V, deleting T is refused, because the cascade would have to
                    // remove V while the report still points at it.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", null)
                        .WithMany("Versions")
                        .HasForeignKey("ReportTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.Report", b =>
                {
                    // Every Report relationship except File uses Restrict, so users, schedules,
                    // templates and versions referenced by a report cannot be deleted. File uses
                    // SetNull: deleting a ReportFile row keeps the report and clears its FileId.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CanceledByUser")
                        .WithMany()
                        .HasForeignKey("CanceledBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Reports.ReportFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", "Schedule")
                        .WithMany()
                        .HasForeignKey("ScheduleId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", "Template")
                        .WithMany()
                        .HasForeignKey("TemplateId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplateVersion", "TemplateVersion")
                        .WithMany()
                        .HasForeignKey("TemplateVersionId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CanceledByUser");

                    b.Navigation("CreatedByUser");

                    b.Navigation("File");

                    b.Navigation("Schedule");

                    b.Navigation("Template");

                    b.Navigation("TemplateVersion");
                });

            // The collection ends of two cascade relationships declared above, UserGroups here and
            // Versions on ReportTemplate, are registered in these separate blocks.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", b =>
                {
                    b.Navigation("UserGroups");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.Navigation("Versions");
                });
#pragma warning restore 612, 618
        }
    }
}
