using System;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Migrations
{
    [DbContext(typeof(InteroperabilityDbContext))]
    [Migration("20250505162618_NVisionWebInitial")]
    partial class NVisionWebInitial
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasDefaultSchema("interoperability")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.Bg", "Bulgarian_Bulgaria,Bulgarian_Bulgaria,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.De", "German_Germany,German_Germany,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.En", "English_United States,English_United States,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.Es", "Spanish_Spain,Spanish_Spain,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.Lt", "Lithuanian_Lithuania,Lithuanian_Lithuania,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.Pl", "Polish_Poland,Polish_Poland,libc,True")
                .HasAnnotation("Npgsql:CollationDefinition:interoperability.Pt", "Portuguese_Brazil,Portuguese_Brazil,libc,True")
                .HasAnnotation("ProductVersion", "8.0.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.HasPostgresExtension(modelBuilder, "citext");
            NpgsqlModelBuilderExtensions.HasPostgresExtension(modelBuilder, "dblink");
            NpgsqlModelBuilderExtensions.HasPostgresExtension(modelBuilder, "pg_trgm");
            NpgsqlModelBuilderExtensions.HasPostgresExtension(modelBuilder, "uuid-ossp");
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("AdminCenterBusEvents", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("DomainEventPayload")
                        .HasColumnType("text");

                    b.Property<string>("DomainEventType")
                        .HasColumnType("text");

                    b.Property<string>("Exception")
                        .HasColumnType("text");

                    b.Property<DateTime>("HandleTimestamp")
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("Handled")
                        .HasColumnType("boolean");

                    b.Property<TimeSpan>("SerializationDuration")
                        .HasColumnType("interval");

                    b.HasKey("Id");

                    b.HasIndex("HandleTimestamp")
                        .HasDatabaseName("IX_HandleTimestamp");

                    b.HasIndex("Handled")
                        .HasDatabaseName("IX_Handled");

                    b.HasIndex("Handled", "CreationDate")
                        .HasDatabaseName("IX_CreationDate");

                    b.ToTable("BusEvents", "securitydashboard", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Departments.Department", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("Departments", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Devices.Device", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<Guid?>("AgentId")
                        .HasColumnType("uuid");

                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<int?>("DepartmentId")
                        .HasColumnType("integer")
                        .HasColumnName("Department_Id");

                    b.Property<bool>("IsVncEnabled")
                        .HasColumnType("boolean");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.ToTable("Devices", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.SimpleUserUserGroup", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id");

                    b.HasKey("UserId", "UserGroupId")
                        .HasName("FK_UserUserGroupConfiguration");

                    b.HasIndex(new[] { "UserGroupId" }, "UserAllGroups_IX_UserGroup_Id");

                    b.HasIndex(new[] { "UserId" }, "UserAllGroups_IX_User_Id");

                    b.ToTable("UserAllGroups", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<bool>("AccessDeniedToOthersUsers")
                        .HasColumnType("boolean");

                    b.Property<bool>("AccessToContactsPage")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(true);

                    b.Property<bool>("Activated")
                        .HasColumnType("boolean");

                    b.Property<string>("ActivationToken")
                        .HasColumnType("text");

                    b.Property<bool>("AllowDesktopPreview")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(true);

                    b.Property<int>("ChatPermission")
                        .HasColumnType("integer");

                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<string>("Email")
                        .HasColumnType("text");

                    b.Property<string>("Emails")
                        .HasColumnType("text");

                    b.Property<bool>("Enabled")
                        .HasColumnType("boolean");

                    b.Property<string>("FullName")
                        .HasColumnType("text");

                    b.Property<bool>("HasAccessToSecurityDashboard")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<bool>("HasAccessToSmartTime")
                        .HasColumnType("boolean");

                    b.Property<int?>("IdSupervisor")
                        .HasColumnType("integer");

                    b.Property<bool>("IsImportedFromActiveDirectory")
                        .HasColumnType("boolean");

                    b.Property<string>("JobTitle")
                        .HasColumnType("text");

                    b.Property<bool>("Merged")
                        .HasColumnType("boolean");

                    b.Property<string>("MobilePhone")
                        .HasColumnType("text");

                    b.Property<int>("Modules")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasDefaultValue(0);

                    b.Property<string>("PhoneNumber")
                        .HasColumnType("text");

                    b.Property<bool>("SmartTimePrivateTimeEnabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(false);

                    b.Property<string>("ThumbnailPhotoHash")
                        .HasColumnType("text");

                    b.Property<string>("UserName")
                        .HasColumnType("text");

                    b.Property<int?>("UserRemoteAccessDeviceId")
                        .HasColumnType("integer");

                    b.Property<int>("UserRoleBv")
                        .HasColumnType("integer");

                    b.Property<int>("UserRoleHd")
                        .HasColumnType("integer");

                    b.Property<int>("UserRoleReport")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasDefaultValue(2);

                    b.Property<int>("UserRoleSd")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasDefaultValue(0);

                    b.Property<bool>("VncEnabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(true);

                    b.HasKey("Id");

                    b.ToTable("Users", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserGroup", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("integer");

                    b.Property<bool>("Deleted")
                        .HasColumnType("boolean");

                    b.Property<string>("Description")
                        .HasColumnType("text");

                    b.Property<bool>("HasSupervisorAccessToProductivity")
                        .HasColumnType("boolean");

                    b.Property<int?>("IdSupervisor")
                        .HasColumnType("integer");

                    b.Property<bool>("IsImportedFromActiveDirectory")
                        .HasColumnType("boolean");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id");

                    b.HasIndex("IdSupervisor")
                        .HasDatabaseName("IDX_UserGroup_IdSupervisor");

                    b.ToTable("UserGroups", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserUserMerged", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("UserMergedId")
                        .HasColumnType("integer")
                        .HasColumnName("UserMerged_Id");

                    b.HasKey("UserId", "UserMergedId")
                        .HasName("PK_interoperability.UserUserMerged");

                    b.HasIndex(new[] { "UserId" }, "UserUserMerged_IX_User_Id");

                    b.ToTable("UserUserMerged", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserUserSubordinate", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("SubordinateId")
                        .HasColumnType("integer")
                        .HasColumnName("UserSubordinate_Id");

                    b.HasKey("UserId", "SubordinateId");

                    b.ToTable((string)null);

                    b.ToView("UserAllSubordinates", "interoperability");
                });

            modelBuilder.Entity("HelpdeskBusEvents", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("DomainEventPayload")
                        .HasColumnType("text");

                    b.Property<string>("DomainEventType")
                        .HasColumnType("text");

                    b.Property<string>("Exception")
                        .HasColumnType("text");

                    b.Property<DateTime>("HandleTimestamp")
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("Handled")
                        .HasColumnType("boolean");

                    b.Property<TimeSpan>("SerializationDuration")
                        .HasColumnType("interval");

                    b.HasKey("Id");

                    b.HasIndex("HandleTimestamp")
                        .HasDatabaseName("IX_HandleTimestamp");

                    b.HasIndex("Handled")
                        .HasDatabaseName("IX_Handled");

                    b.HasIndex("Handled", "CreationDate")
                        .HasDatabaseName("IX_CreationDate");

                    b.ToTable("BusEvents", "helpdesk", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            modelBuilder.Entity("SmartTimeBusEvents", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("DomainEventPayload")
                        .HasColumnType("text");

                    b.Property<string>("DomainEventType")
                        .HasColumnType("text");

                    b.Property<string>("Exception")
                        .HasColumnType("text");

                    b.Property<DateTime>("HandleTimestamp")
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("Handled")
                        .HasColumnType("boolean");

                    b.Property<TimeSpan>("SerializationDuration")
                        .HasColumnType("interval");

                    b.HasKey("Id");

                    b.HasIndex("HandleTimestamp")
                        .HasDatabaseName("IX_HandleTimestamp");

                    b.HasIndex("Handled")
                        .HasDatabaseName("IX_Handled");

                    b.HasIndex("Handled", "CreationDate")
                        .HasDatabaseName("IX_CreationDate");

                    b.ToTable("BusEvents", "businessview", t =>
                        {
                            t.ExcludeFromMigrations();
                        });
                });

            modelBuilder.Entity("UserGroupUserGroup", b =>
                {
                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id");

                    b.Property<int>("UserGroupId1")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id1");

                    b.HasKey("UserGroupId", "UserGroupId1")
                        .HasName("PK_interoperability.UserGroupUserGroups");

                    b.HasIndex(new[] { "UserGroupId" }, "UserGroupUserGroups_IX_UserGroup_Id");

                    b.HasIndex(new[] { "UserGroupId1" }, "UserGroupUserGroups_IX_UserGroup_Id1");

                    b.ToTable("UserGroupUserGroups", "interoperability");
                });

            modelBuilder.Entity("UserUserGroup", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("integer")
                        .HasColumnName("User_Id");

                    b.Property<int>("UserGroupId")
                        .HasColumnType("integer")
                        .HasColumnName("UserGroup_Id");

                    b.HasKey("UserId", "UserGroupId")
                        .HasName("PK_interoperability.UserUserGroups");

                    b.HasIndex(new[] { "UserGroupId" }, "UserUserGroups_IX_UserGroup_Id");

                    b.HasIndex(new[] { "UserId" }, "UserUserGroups_IX_User_Id");

                    b.ToTable("UserUserGroups", "interoperability");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.SimpleUserUserGroup", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", null)
                        .WithMany("AllGroups")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserUserMerged", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", "User")
                        .WithMany("UsersMerged")
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_interoperability.UserUserMerged_interoperability.Users_User_")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("User");
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserUserSubordinate", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", null)
                        .WithMany("AllSubordinates")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("UserGroupUserGroup", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserGroup", null)
                        .WithMany()
                        .HasForeignKey("UserGroupId")
                        .HasConstraintName("FK_UserGroupsUserGroups_1")
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserGroup", null)
                        .WithMany()
                        .HasForeignKey("UserGroupId1")
                        .HasConstraintName("FK_UserGroupsUserGroups_2")
                        .IsRequired();
                });

            modelBuilder.Entity("UserUserGroup", b =>
                {
                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.UserGroup", null)
                        .WithMany()
                        .HasForeignKey("UserGroupId")
                        .HasConstraintName("FK_interoperability.UserUserGroups_interoperability.UserGroups_")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_interoperability.UserUserGroups_interoperability.Users_User_")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Tallarel.nVisionDotNet.Interoperability.Domain.Models.Users.User", b =>
                {
                    b.Navigation("AllGroups");

                    b.Navigation("AllSubordinates");

                    b.Navigation("UsersMerged");
                });
#pragma warning restore 612, 618
        }
    }
}
