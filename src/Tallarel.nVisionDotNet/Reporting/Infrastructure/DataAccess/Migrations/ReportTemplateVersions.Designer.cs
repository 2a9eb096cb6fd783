using System;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20240906061112_ReportTemplateVersions")]
    partial class ReportTemplateVersions
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasDefaultSchema("dotnet")
                .HasAnnotation("ProductVersion", "8.0.6")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.EventLogs.EventLog", b =>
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

                    b.Property<string>("Data")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnOrder(7);

                    b.Property<Guid>("EntityId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(5);

                    b.Property<string>("EntityName")
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(6);

                    b.Property<string>("EntityType")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(4);

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnType("character varying(1000)")
                        .HasColumnOrder(3);

                    b.HasKey("Id");

                    b.HasIndex("CreatedDate");

                    b.HasIndex("EntityId", "EntityType");

                    b.ToTable("EventLogs", "dotnet");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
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

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    b.Property<Guid?>("ParentId")
                        .HasColumnType("uuid")
                        .HasColumnOrder(7);

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(false)
                        .HasColumnOrder(8);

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

                    b.HasIndex("ParentId");

                    b.HasIndex("SpaceId");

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

                    b.Property<int?>("CreatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(2);

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(1);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("character varying(100)")
                        .HasColumnOrder(5);

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(false)
                        .HasColumnOrder(7);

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

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasFilter("\"SoftDeleted\" = False");

                    b.ToTable("ReportTemplateSpaces", "dotnet");
                });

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

                    b.Property<bool>("SoftDeleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(false)
                        .HasColumnOrder(11);

                    b.Property<int?>("UpdatedBy")
                        .HasColumnType("integer")
                        .HasColumnOrder(4);

                    b.Property<DateTime?>("UpdatedDate")
                        .HasColumnType("timestamp without time zone")
                        .HasColumnOrder(3);

                    b.Property<string>("Url")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("character varying(50)")
                        .HasColumnOrder(5);

                    b.HasKey("Id");

                    b.HasIndex("FolderId");

                    b.HasIndex("Url")
                        .IsUnique();

                    b.ToTable("ReportTemplates", "dotnet");
                });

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

            modelBuilder.Entity("Tallarel.nVisionDotNet.Infrastructure.DataAccess.Reporting.ViewsMigrationsHistory", b =>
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

            modelBuilder.Entity("Tallarel.nVisionDotNet.Services.Seeds.Common.SeedsHistory", b =>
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

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", null)
                        .WithMany()
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", null)
                        .WithMany()
                        .HasForeignKey("SpaceId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpaceUserGroup", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.ReportTemplateSpace", null)
                        .WithMany("UserGroups")
                        .HasForeignKey("ReportTemplateSpaceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.ReportTemplateFolder", null)
                        .WithMany()
                        .HasForeignKey("FolderId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplateVersion", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Domain.ReportTemplates.ReportTemplate", null)
                        .WithMany("Versions")
                        .HasForeignKey("ReportTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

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
