/*
 * Maps SimpleUserUserGroup onto interoperability.UserAllGroups, a table of user-to-group pairs.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.DataContext.Configurations
{
    public class UserUserGroupConfiguration
        : EntityTypeConfiguration<SimpleUserUserGroup>
    {
        public UserUserGroupConfiguration()
        {
            ToTable("interoperability.UserAllGroups");
            // The composite key allows one row per user and group pair. A duplicate pair in the
            // same context conflicts on the key.
            HasKey(uug => new {uug.UserId, uug.UserGroupId});
            Property(uug => uug.UserId).HasColumnName("User_Id");
            Property(uug => uug.UserGroupId).HasColumnName("UserGroup_Id");
        }
    }
}
