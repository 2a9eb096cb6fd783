/*
 * Maps user groups to interoperability.UserGroups. A group's memberships in other groups go to the
 * UserGroupUserGroups join table, so groups can nest.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations;

public class UserGroupConfiguration : EntityTypeConfiguration<UserGroup>
{
    public UserGroupConfiguration()
    {
        ToTable("interoperability.UserGroups");
        HasKey(userGroup => userGroup.Id);
        // Group ids are not generated by the database and must be set before saving.
        Property(userGroup => userGroup.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

        HasMany(userGroup => userGroup.MemberOf)
            .WithMany()
            .Map(c => c.ToTable("UserGroupUserGroups", "interoperability"));
    }
}
