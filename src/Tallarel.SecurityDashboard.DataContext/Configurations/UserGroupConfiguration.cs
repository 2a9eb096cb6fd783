/*
 * Maps UserGroup onto interoperability.UserGroups, with a caller-assigned key and a
 * self-referencing membership link.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class UserGroupConfiguration 
        : EntityTypeConfiguration<UserGroup>
    {
        public UserGroupConfiguration()
        {
            ToTable("interoperability.UserGroups");
            HasKey(userGroup => userGroup.Id);
            // The database does not generate Id, so every new group must have its Id set before
            // saving.
            Property(userGroup => userGroup.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // This is a self-referencing many-to-many: groups a group belongs to are stored in the
            // join table interoperability.UserGroupUserGroups.
            HasMany(userGroup => userGroup.MemberOf).WithMany().Map(c => c.ToTable("UserGroupUserGroups", "interoperability"));
        }
    }
}
