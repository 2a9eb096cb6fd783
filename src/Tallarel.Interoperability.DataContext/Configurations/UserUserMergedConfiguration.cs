/*
 * Maps the user-to-merged-user link entity to the UserUserMerged table, keyed on the id pair, so
 * each merge pairing is stored only once.
 */
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Tallarel.Interoperability.DomainModel.Users;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations
{
    #pragma warning disable 693
    [UsedImplicitly]
    internal class UserUserMergedConfiguration : EntityTypeConfiguration<UserUserMerged>
    {
        public UserUserMergedConfiguration()
        {
            ToTable("UserUserMerged");
            HasKey(uug => new { uug.UserId, uug.UserMergedId });
            // Explicit column names bind the properties to the User_Id and UserMerged_Id columns.
            Property(uug => uug.UserId).HasColumnName("User_Id");
            Property(uug => uug.UserMergedId).HasColumnName("UserMerged_Id");
        }
    }
}
