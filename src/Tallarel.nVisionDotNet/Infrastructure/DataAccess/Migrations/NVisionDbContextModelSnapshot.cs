/*
 * Records the EF Core model that the migrations have already brought the database to. EF Core
 * migrations tooling compares it with the model built from the current configuration to work out
 * what a new migration must change. BuildModel first sets model-wide defaults: schema, identifier
 * length and identity columns. It then declares each entity's columns, keys, indexes and table.
 * Only after that does it re-open the entity types to wire foreign keys and navigations, so each
 * foreign key binds to a property already declared with its column type instead of creating a
 * shadow one. Three user tables sit in the interoperability schema and are excluded from
 * migrations; the rest live in dotnet.
 */
using System;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Infrastructure.DataAccess.Migrations
{
    /// <summary>
    /// The attribute ties this snapshot to the context type it names; migrations tooling finds the
    /// snapshot for a context through it, so each context keeps its own snapshot and migration set.
    /// </summary>
    [DbContext(typeof(NVisionDbContext))]
    internal class NVisionDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entity types are named by string rather than by typeof, so this method compiles without
        /// referencing the domain classes; every entity is declared once for its columns and later
        /// re-opened for relationships.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            // Tables that name no schema would land in dotnet, but each ToTable below passes its
            // schema explicitly. 63 is PostgreSQL's identifier length limit; EF uses it to shorten
            // generated names, such as index and constraint names, that would run past it.
            modelBuilder
                .HasDefaultSchema("dotnet")
                .HasAnnotation("ProductVersion", "10.0.14")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Integer keys marked ValueGeneratedOnAdd become GENERATED BY DEFAULT AS IDENTITY
            // columns; the "by default" form still accepts an INSERT that supplies its own value.
            // CommandRow.Id is the only such key here, since the User and UserGroup int keys are
            // not value-generated.
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            // CommandOutbox rows each carry a serialized Payload with its CommandType, a
            // RecipientModule and PartitionKey, an integer CommandStatus, and nullable reservation
            // and timing columns; its two indexes are partial on status values, so each holds only
            // the rows of the statuses it names.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands.CommandRow", b =>
                {
                    // Surrogate int key; together with the identity setting on the next statement
                    // the database assigns it on insert and EF reads the assigned value back into
                    // the entity.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    // CommandId has no index or unique constraint in this model, so the database
                    // does not stop two rows from carrying the same value.
                    b.Property<Guid>("CommandId")
                        .HasColumnType("uuid");

                    b.Property<int>("CommandStatus")
                        .HasColumnType("integer");

                    // Required strings map to NOT NULL text, so inserting a row whose CommandType,
                    // PartitionKey, Payload or RecipientModule is null fails at the database
                    // rather than in EF's mapping.
                    b.Property<string>("CommandType")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("ErrorMessage")
                        .HasColumnType("text");

                    // "timestamp without time zone" stores no offset and applies no conversion, so
                    // every writer of these columns must use the same time convention for
                    // comparisons such as ReservedUntil against the current time to hold.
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

                    // Timestamp is the only non-nullable time on the row; FinishedAt, ReservedAt,
                    // ReservedUntil, ScheduledSendTime and StartedAt may all be null.
                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("timestamp without time zone");

                    // No relationship is configured for UserId, so no foreign key ties it to the
                    // Users table and any integer is accepted.
                    b.Property<int?>("UserId")
                        .HasColumnType("integer");

                    b.HasKey("Id");

                    // Partial index holding only rows whose CommandStatus is 2 or 3; PostgreSQL
                    // uses it only when a query's WHERE clause implies that predicate, for example
                    // CommandStatus IN (2, 3) together with a ReservedUntil comparison.
                    b.HasIndex("ReservedUntil")
                        .HasFilter("\"CommandStatus\" IN (2, 3)");

                    // Partial index over ScheduledSendTime for rows with CommandStatus 1 only; the
                    // next statement configures this same index rather than adding a second one,
                    // because HasIndex on the same unnamed property list returns the existing
                    // index.
                    b.HasIndex("ScheduledSendTime")
                        .HasFilter("\"CommandStatus\" = 1");

                    // NULLS FIRST places rows with a null ScheduledSendTime at the start of this
                    // ascending index, so a query ordering by ScheduledSendTime with nulls first
                    // can read rows in index order; PostgreSQL's own default for ascending indexes
                    // is NULLS LAST.
                    NpgsqlIndexBuilderExtensions.HasNullSortOrder(b.HasIndex("ScheduledSendTime"), [NullSortOrder.NullsFirst]);

                    b.ToTable("CommandOutbox", "dotnet");
                });

            // Each EventLog row names an event (Type, Name) about one entity identified by
            // EntityType and EntityId, with optional EntityName and free-form Data text; no
            // relationships are configured for it.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.EventLogs.EventLog", b =>
                {
                    // HasColumnOrder positions columns only when the table is first created;
                    // PostgreSQL cannot move existing columns, so a column added to an existing
                    // table goes to the end whatever its order value.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    // CreatedBy is indexed but has no foreign key in this model, so an event can
                    // name a user id that no Users row has.
                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(2)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Data")
                        .HasColumnOrder(7)
                        .HasColumnType("text");

                    b.Property<Guid>("EntityId")
                        .HasColumnOrder(5)
                        .HasColumnType("uuid");

                    // For "character varying(1000)" PostgreSQL rejects a longer value with an
                    // error instead of truncating it, so a 1001-character EntityName makes the
                    // whole insert fail.
                    b.Property<string>("EntityName")
                        .HasMaxLength(1000)
                        .HasColumnOrder(6)
                        .HasColumnType("character varying(1000)");

                    b.Property<string>("EntityType")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnOrder(4)
                        .HasColumnType("character varying(1000)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnOrder(8)
                        .HasColumnType("character varying(1000)");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnOrder(3)
                        .HasColumnType("character varying(1000)");

                    // The five secondary indexes below are all non-unique, so duplicate Name,
                    // EntityId or EntityType values are allowed.
                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("CreatedDate");

                    b.HasIndex("EntityId");

                    b.HasIndex("EntityType");

                    b.HasIndex("Name");

                    b.ToTable("EventLogs", "dotnet");
                });

            // A FavoriteReport links one user to one template and optionally to one schedule; its
            // cascading foreign keys are configured in the relationship section further down.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.FavoriteReports.FavoriteReport", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnOrder(4)
                        .HasColumnType("timestamp without time zone");

                    // ScheduleId is nullable, so a favorite may point at a template alone; when it
                    // is set, deleting the schedule also deletes the favorite through the cascade.
                    b.Property<Guid?>("ScheduleId")
                        .HasColumnOrder(3)
                        .HasColumnType("uuid");

                    b.Property<Guid>("TemplateId")
                        .HasColumnOrder(2)
                        .HasColumnType("uuid");

                    b.Property<int>("UserId")
                        .HasColumnOrder(1)
                        .HasColumnType("integer");

                    b.HasKey("Id");

                    b.HasIndex("ScheduleId");

                    b.HasIndex("TemplateId");

                    // Both composite indexes lead with UserId, so they serve lookups by user alone
                    // as well as by user plus schedule or template; neither is unique, so the
                    // database allows one user to hold the same template as a favorite twice.
                    b.HasIndex("UserId", "ScheduleId");

                    b.HasIndex("UserId", "TemplateId");

                    b.ToTable("FavoriteReports", "dotnet");
                });

            // A ReportParameterSet stores a Name and JSON-serialized parameter values for one
            // template, tagged with ParametersSchemaVersion and audit columns.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportParameterSets.ReportParameterSet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(5)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(6)
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnOrder(2)
                        .HasColumnType("character varying(200)");

                    b.Property<string>("ParametersJson")
                        .IsRequired()
                        .HasColumnOrder(3)
                        .HasColumnType("text");

                    // Unlike ReportTemplate's column, this ParametersSchemaVersion has no database
                    // default, so EF writes whatever the entity holds, including 0.
                    b.Property<int>("ParametersSchemaVersion")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<Guid>("TemplateId")
                        .HasColumnOrder(1)
                        .HasColumnType("uuid");

                    b.Property<int?>("UpdatedBy")
                        .HasColumnOrder(7)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnOrder(8)
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("UpdatedBy");

                    // The (TemplateId, Name) index is not unique; it speeds listing one template's
                    // sets, but two sets with the same name under one template are still accepted.
                    b.HasIndex("TemplateId", "Name");

                    b.ToTable("ReportParameterSets", "dotnet");
                });

            // A ReportSchedule holds a Cron expression, StartDate, FileFormat, recipients and
            // parameters as JSON text, audit columns and a SoftDeleted flag for one template.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(10)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(11)
                        .HasColumnType("timestamp without time zone");

                    // Cron is required and limited to 100 characters; nothing in this mapping
                    // checks its syntax, so any string up to that length is stored.
                    b.Property<string>("Cron")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnOrder(5)
                        .HasColumnType("character varying(100)");

                    b.Property<string>("Description")
                        .HasMaxLength(1000)
                        .HasColumnOrder(3)
                        .HasColumnType("character varying(1000)");

                    b.Property<int>("FileFormat")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnOrder(2)
                        .HasColumnType("character varying(200)");

                    b.Property<string>("ParametersJson")
                        .IsRequired()
                        .HasColumnOrder(8)
                        .HasColumnType("text");

                    b.Property<int>("ParametersSchemaVersion")
                        .HasColumnOrder(9)
                        .HasColumnType("integer");

                    b.Property<string>("RecipientsJson")
                        .IsRequired()
                        .HasColumnOrder(7)
                        .HasColumnType("text");

                    // With ValueGeneratedOnAdd and a default, EF leaves SoftDeleted out of the
                    // INSERT when the entity holds the CLR default false, and the column default
                    // supplies false; setting true writes true. Because the two defaults agree,
                    // the stored value matches the entity either way.
                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(14)
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<DateTime>("StartDate")
                        .HasColumnOrder(6)
                        .HasColumnType("timestamp without time zone");

                    b.Property<Guid>("TemplateId")
                        .HasColumnOrder(1)
                        .HasColumnType("uuid");

                    b.Property<int?>("UpdatedBy")
                        .HasColumnOrder(12)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnOrder(13)
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    // Name is indexed alone because the composite (TemplateId, Name) index leads
                    // with TemplateId and cannot serve name-only lookups; neither index is unique,
                    // and neither excludes soft-deleted schedules.
                    b.HasIndex("Name");

                    b.HasIndex("UpdatedBy");

                    b.HasIndex("TemplateId", "Name");

                    b.ToTable("ReportSchedules", "dotnet");
                });

            // Folders belong to a space and form a tree through ParentId; names are unique only
            // among live folders with the same space and parent.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<string>("Code")
                        .HasMaxLength(100)
                        .HasColumnOrder(9)
                        .HasColumnType("character varying(100)");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(2)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("IsPredefined")
                        .HasColumnOrder(10)
                        .HasColumnType("boolean");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnOrder(5)
                        .HasColumnType("character varying(100)");

                    // ParentId is null for a top-level folder; the self-reference is restricted
                    // further down, so a folder with child folders cannot be hard-deleted.
                    b.Property<Guid?>("ParentId")
                        .HasColumnOrder(7)
                        .HasColumnType("uuid");

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(8)
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<Guid>("SpaceId")
                        .HasColumnOrder(6)
                        .HasColumnType("uuid");

                    b.Property<int?>("UpdatedBy")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnOrder(3)
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("ParentId");

                    b.HasIndex("SpaceId");

                    b.HasIndex("UpdatedBy");

                    // Unique only among rows with SoftDeleted false, so soft-deleting a folder
                    // frees its name for reuse under the same space and parent. PostgreSQL treats
                    // nulls as distinct in unique indexes by default, so two live top-level
                    // folders with a null ParentId and the same Name and SpaceId do not conflict
                    // through this index.
                    b.HasIndex("Name", "SpaceId", "ParentId")
                        .IsUnique()
                        .HasFilter("\"SoftDeleted\" = False");

                    b.ToTable("ReportTemplateFolders", "dotnet");
                });

            // Spaces carry a Name, optional Code and Description, Visibility, IsActive and
            // IsPredefined flags, audit columns and SoftDeleted; their user-group rows live in
            // ReportTemplateSpaceUserGroups.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<string>("Code")
                        .HasMaxLength(100)
                        .HasColumnOrder(8)
                        .HasColumnType("character varying(100)");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(2)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Description")
                        .HasMaxLength(500)
                        .HasColumnOrder(11)
                        .HasColumnType("character varying(500)");

                    b.Property<bool>("IsActive")
                        .HasColumnOrder(12)
                        .HasColumnType("boolean");

                    b.Property<bool>("IsPredefined")
                        .HasColumnOrder(9)
                        .HasColumnType("boolean");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnOrder(5)
                        .HasColumnType("character varying(100)");

                    b.Property<int?>("PredefinedSpaceType")
                        .HasColumnOrder(10)
                        .HasColumnType("integer");

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(7)
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnOrder(3)
                        .HasColumnType("timestamp without time zone");

                    // Visibility is a required string of up to 20 characters; nothing here
                    // restricts it to particular values.
                    b.Property<string>("Visibility")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnOrder(6)
                        .HasColumnType("character varying(20)");

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    // Space names are unique among live rows only: creating a space named "Sales"
                    // fails while another live "Sales" exists, and succeeds once that one has
                    // SoftDeleted set to true.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasFilter("\"SoftDeleted\" = False");

                    b.HasIndex("UpdatedBy");

                    b.ToTable("ReportTemplateSpaces", "dotnet");
                });

            // Join rows between a space and a user group; the composite key lets each (space,
            // group) pair appear once. UserGroupId has no relationship configured, so no foreign
            // key checks it against UserGroups.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpaceUserGroup", b =>
                {
                    b.Property<Guid>("ReportTemplateSpaceId")
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int>("UserGroupId")
                        .HasColumnOrder(1)
                        .HasColumnType("integer");

                    b.HasKey("ReportTemplateSpaceId", "UserGroupId");

                    b.ToTable("ReportTemplateSpaceUserGroups", "dotnet");
                });

            // A ReportTemplate sits in one folder and holds its layout bytes, a unique Url, flags,
            // audit columns and a collection of versions.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(2)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Description")
                        .HasMaxLength(1000)
                        .HasColumnOrder(10)
                        .HasColumnType("character varying(1000)");

                    b.Property<Guid>("FolderId")
                        .HasColumnOrder(8)
                        .HasColumnType("uuid");

                    b.Property<bool>("IsActive")
                        .HasColumnOrder(14)
                        .HasColumnType("boolean");

                    b.Property<bool>("IsPredefined")
                        .HasColumnOrder(9)
                        .HasColumnType("boolean");

                    // LayoutData is required bytea stored inline in the row; each
                    // ReportTemplateVersion has its own LayoutData column as well.
                    b.Property<byte[]>("LayoutData")
                        .IsRequired()
                        .HasColumnOrder(7)
                        .HasColumnType("bytea");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnOrder(6)
                        .HasColumnType("character varying(100)");

                    // Because of the default, EF omits ParametersSchemaVersion from the INSERT
                    // when the entity holds the CLR default 0, so the row gets 1; any other value,
                    // such as 3, is written as given. Setting it to 0 on a new template therefore
                    // still stores 1.
                    b.Property<int>("ParametersSchemaVersion")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(12)
                        .HasColumnType("integer")
                        .HasDefaultValue(1);

                    b.Property<int?>("PredefinedSpaceType")
                        .HasColumnOrder(13)
                        .HasColumnType("integer");

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(11)
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnOrder(3)
                        .HasColumnType("timestamp without time zone");

                    // Url is required, at most 100 characters, and unique across all rows: its
                    // index further down has no SoftDeleted filter, so a soft-deleted template
                    // keeps its Url taken.
                    b.Property<string>("Url")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnOrder(5)
                        .HasColumnType("character varying(100)");

                    b.HasKey("Id");

                    b.HasIndex("CreatedBy");

                    b.HasIndex("FolderId");

                    // Here SoftDeleted is indexed as an ordinary column, whereas Reports builds
                    // partial indexes that exclude soft-deleted rows.
                    b.HasIndex("SoftDeleted");

                    b.HasIndex("UpdatedBy");

                    b.HasIndex("Url")
                        .IsUnique();

                    b.HasIndex("FolderId", "Name");

                    b.ToTable("ReportTemplates", "dotnet");
                });

            // Id is not marked ValueGeneratedOnAdd, so EF generates no value for it; code that
            // inserts a version must assign Id itself.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplateVersion", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(2)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.Property<byte[]>("LayoutData")
                        .IsRequired()
                        .HasColumnOrder(5)
                        .HasColumnType("bytea");

                    b.Property<int>("Number")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<Guid>("ReportTemplateId")
                        .HasColumnOrder(3)
                        .HasColumnType("uuid");

                    b.HasKey("Id");

                    // A template cannot have two versions with the same Number: if two writers
                    // both insert version 4 of one template, the second insert fails with a unique
                    // violation. The same Number under different templates does not conflict.
                    b.HasIndex("ReportTemplateId", "Number")
                        .IsUnique();

                    b.ToTable("ReportTemplateVersions", "dotnet");
                });

            // Each Report points at a template and optionally a template version and schedule, and
            // tracks generation and delivery status integers with their error messages and times,
            // an optional produced file, a SoftDeleted flag and an xmin-based concurrency token.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.Report", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<int?>("CanceledBy")
                        .HasColumnOrder(5)
                        .HasColumnType("integer");

                    b.Property<DateTime?>("CompletedDate")
                        .HasColumnOrder(10)
                        .HasColumnType("timestamp without time zone");

                    b.Property<int?>("CreatedBy")
                        .HasColumnOrder(4)
                        .HasColumnType("integer");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(8)
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime?>("DeliveredDate")
                        .HasColumnOrder(11)
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("DeliveryEmailId")
                        .HasColumnOrder(20)
                        .HasColumnType("text");

                    b.Property<string>("DeliveryErrorMessage")
                        .HasColumnOrder(15)
                        .HasColumnType("text");

                    b.Property<DateTime?>("DeliveryQueuedDate")
                        .HasColumnOrder(21)
                        .HasColumnType("timestamp without time zone");

                    b.Property<int>("DeliveryStatus")
                        .HasColumnOrder(14)
                        .HasColumnType("integer");

                    // EmailAddressesJson and ScheduleTime are the only Report columns without
                    // HasColumnOrder.
                    b.Property<string>("EmailAddressesJson")
                        .HasColumnType("text");

                    b.Property<int>("FileFormat")
                        .HasColumnOrder(16)
                        .HasColumnType("integer");

                    b.Property<Guid?>("FileId")
                        .HasColumnOrder(6)
                        .HasColumnType("uuid");

                    b.Property<string>("GenerationErrorMessage")
                        .HasColumnOrder(13)
                        .HasColumnType("text");

                    b.Property<int>("GenerationStatus")
                        .HasColumnOrder(12)
                        .HasColumnType("integer");

                    b.Property<bool>("NeedsAttention")
                        .HasColumnOrder(17)
                        .HasColumnType("boolean");

                    b.Property<string>("ParametersJson")
                        .HasColumnOrder(18)
                        .HasColumnType("text");

                    b.Property<Guid?>("ScheduleId")
                        .HasColumnOrder(3)
                        .HasColumnType("uuid");

                    // ScheduleTime is non-nullable even though ScheduleId is nullable, so every
                    // report row carries a time whether or not it belongs to a schedule.
                    b.Property<DateTime>("ScheduleTime")
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnOrder(19)
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<DateTime?>("StartedDate")
                        .HasColumnOrder(9)
                        .HasColumnType("timestamp without time zone");

                    b.Property<Guid>("TemplateId")
                        .HasColumnOrder(1)
                        .HasColumnType("uuid");

                    b.Property<Guid?>("TemplateVersionId")
                        .HasColumnOrder(2)
                        .HasColumnType("uuid");

                    b.Property<int>("Trigger")
                        .HasColumnOrder(7)
                        .HasColumnType("integer");

                    // Version maps onto PostgreSQL's xmin system column of type xid, a 32-bit
                    // value, hence uint. The server changes xmin on each row update.
                    // IsConcurrencyToken makes EF add the originally loaded xmin to the WHERE
                    // clause of each UPDATE and DELETE of a Report, and
                    // ValueGeneratedOnAddOrUpdate makes it read the new value back after saving.
                    // If another transaction changed the row meanwhile, no row matches and
                    // SaveChanges throws DbUpdateConcurrencyException.
                    b.Property<uint>("Version")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("xid")
                        .HasColumnName("xmin");

                    b.HasKey("Id");

                    // Most Report indexes are partial with NOT "SoftDeleted": deleted rows take no
                    // space in them, and PostgreSQL uses them only when a query's WHERE clause
                    // implies that predicate, for example by also saying NOT SoftDeleted.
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

                    // The FileId index is filtered on non-null FileId instead and keeps
                    // soft-deleted reports, so lookups from a file find deleted reports too; it
                    // also serves the SetNull action, which must find the reports with a given
                    // FileId when a file row is deleted.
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

                    // Non-unique composite index for reading one schedule's reports by time; rows
                    // with a null ScheduleId are still indexed but only soft-deleted ones are left
                    // out.
                    b.HasIndex("ScheduleId", "ScheduleTime")
                        .HasFilter("NOT \"SoftDeleted\"");

                    // The overload taking a property array and a name creates a named index, kept
                    // separate from any unnamed index on the same column; it covers only live rows
                    // whose GenerationStatus is 1 or 2.
                    b.HasIndex(["GenerationStatus"], "IX_Reports_GenerationStatus_InProgress")
                        .HasFilter("\"GenerationStatus\" IN (1, 2) AND NOT \"SoftDeleted\"");

                    // At most one row per ScheduleId may have GenerationStatus 0. If schedule S
                    // already has such a report, inserting a second one with status 0 fails;
                    // moving the first report to status 1 beforehand lets the insert succeed. Rows
                    // with a null ScheduleId never conflict because nulls are distinct, and
                    // soft-deleted rows still count because the filter ignores SoftDeleted.
                    b.HasIndex(["ScheduleId"], "IX_Reports_ScheduleId_Planned")
                        .IsUnique()
                        .HasFilter("\"GenerationStatus\" = 0");

                    b.ToTable("Reports", "dotnet");
                });

            // A ReportFile stores the file bytes inline with its FileName and size; Id is not
            // value-generated, so the caller must assign it before insert.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.ReportFile", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnOrder(0)
                        .HasColumnType("uuid");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnOrder(4)
                        .HasColumnType("timestamp without time zone");

                    b.Property<byte[]>("Data")
                        .IsRequired()
                        .HasColumnOrder(3)
                        .HasColumnType("bytea");

                    b.Property<string>("FileName")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnOrder(1)
                        .HasColumnType("character varying(512)");

                    // FileSizeBytes is stored separately from Data, so nothing in the schema keeps
                    // it equal to the length of the bytes.
                    b.Property<long>("FileSizeBytes")
                        .HasColumnOrder(2)
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.HasIndex("CreatedDate");

                    b.ToTable("ReportFiles", "dotnet");
                });

            // Users lives in the interoperability schema and is excluded from migrations:
            // migrations never create, alter or drop it, so the table must already exist. Id is
            // not value-generated, so EF expects any inserted User to carry its own Id.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.User", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    // Deleted is a plain boolean with no default, index or filter in this model.
                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<string>("Email")
                        .HasColumnType("text");

                    b.Property<string>("FullName")
                        .HasColumnType("text");

                    b.Property<string>("UserName")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("Users", "interoperability", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            // Membership pairs keyed by (UserId, UserGroupId); the columns are named User_Id and
            // UserGroup_Id, so raw SQL against this table must use those names rather than the
            // property names.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.UserAllGroup", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id");

                    b.HasKey("UserId", "UserGroupId");

                    b.ToTable("UserAllGroups", "interoperability", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            // UserGroups is also excluded from migrations, and no relationship in this model
            // targets it.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Users.UserGroup", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("UserGroups", "interoperability", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            // One row per SeedId: the string primary key makes recording the same SeedId a second
            // time fail with a key violation.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common.SeedsHistory", b =>
                {
                    b.Property<string>("SeedId")
                        .HasMaxLength(200)
                        .HasColumnOrder(0)
                        .HasColumnType("character varying(200)");

                    b.Property<DateTime>("SeedDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("SeedId");

                    b.ToTable("SeedsHistory", "dotnet");
                });

            // Keyed by a timestamp Version, so two entries with the same Version value cannot
            // coexist.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting.ViewsMigrationsHistory", b =>
                {
                    b.Property<DateTime>("Version")
                        .HasColumnOrder(0)
                        .HasColumnType("timestamp without time zone");

                    b.Property<DateTime>("MigrationDate")
                        .HasColumnOrder(1)
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Version");

                    b.ToTable("ViewsMigrationsHistory", "dotnet");
                });

            // Every FavoriteReport foreign key cascades: hard-deleting a referenced schedule,
            // template or user also deletes the favorites that point at it.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.FavoriteReports.FavoriteReport", b =>
                {
                    // ScheduleId is nullable and the relationship is not marked required, so a
                    // favorite with no schedule is valid.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule", "Schedule")
                        .WithMany()
                        .HasForeignKey("ScheduleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", "Template")
                        .WithMany()
                        .HasForeignKey("TemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A null navigation name maps only the foreign key; FavoriteReport gets no
                    // navigation property to User.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Schedule");

                    b.Navigation("Template");
                });

            // These relationships use Restrict: a template or user cannot be hard-deleted while a
            // parameter set references it, and the delete fails until those sets are gone.
            // CreatedBy and UpdatedBy each reach User through a separate navigation.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportParameterSets.ReportParameterSet", b =>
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

            // Schedules cascade to favorites but restrict from Reports, so hard-deleting a
            // schedule removes its favorites yet fails while any Report still references it.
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

            // Parent is a restricted self-reference, so a folder tree must be deleted from the
            // leaves upward; Space is restricted as well, so a space that still has folders cannot
            // be hard-deleted.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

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

            // Only the audit-user links are set here; the space's UserGroups collection comes from
            // the join entity's relationship and the navigation registered at the end.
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
                    // Hard-deleting a space deletes its ReportTemplateSpaceUserGroup rows in the
                    // same statement; "UserGroups" names the collection on ReportTemplateSpace,
                    // and the join row has no navigation back to its space.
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

                    // Folder is required and restricted, so a folder that still holds templates
                    // cannot be hard-deleted.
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
                    // Versions cascade with their template. A template that any Report references
                    // still cannot be hard-deleted, because Report's links to both Template and
                    // TemplateVersion are restricted.
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", null)
                        .WithMany("Versions")
                        .HasForeignKey("ReportTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                });

            // Every Report relationship is restricted except File, so referenced users, schedules,
            // templates and versions cannot be hard-deleted while reports point at them.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.Reports.Report", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CanceledByUser")
                        .WithMany()
                        .HasForeignKey("CanceledBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.Users.User", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedBy")
                        .OnDelete(DeleteBehavior.Restrict);

                    // SetNull keeps the report when its file row is deleted and clears its FileId,
                    // which the nullable Guid column allows.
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

                    // TemplateVersionId is optional, so a report may have no version, but a
                    // version that any report uses cannot be deleted.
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

            // These last blocks register the collection navigations named in the join and version
            // relationships on their principal side, so UserGroups and Versions are known as
            // navigations of ReportTemplateSpace and ReportTemplate.
            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", b =>
                {
                    b.Navigation("UserGroups");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.Navigation("Versions");
                });
        }
    }
}
