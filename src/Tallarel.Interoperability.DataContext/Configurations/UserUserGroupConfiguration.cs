/*
 * Maps the user-to-group link entity to the UserAllGroups table, keyed on the pair of ids, so a
 * user can be linked to a given group only once.
 */
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Tallarel.Interoperability.DomainModel.Users;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations
{
    #pragma warning disable 693
    [UsedImplicitly]
    internal class UserUserGroupConfiguration : EntityTypeConfiguration<SimpleUserUserGroup>
    {
        public UserUserGroupConfiguration()
        {
            ToTable("UserAllGroups");
            // Names the primary key constraint explicitly instead of taking the generated name.
            HasKey(uug => new { uug.UserId, uug.UserGroupId }, x => x.HasName("FK_UserUserGroupConfiguration"));
            // Column names are set explicitly so the entity's properties bind to the existing
            // User_Id and UserGroup_Id columns.
            Property(uug => uug.UserId).HasColumnName("User_Id");
            Property(uug => uug.UserGroupId).HasColumnName("UserGroup_Id");
        }
    }
}
