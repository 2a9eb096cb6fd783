/*
 * Entity Framework mapping for User: the Id key is assigned by the application, not the database,
 * and the user's collections are tied to it.
 */
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Tallarel.Interoperability.DomainModel.Users;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations
{
    #pragma warning disable 693
    [UsedImplicitly]
    internal class UserConfiguration : EntityTypeConfiguration<User>
    {
        public UserConfiguration()
        {
            HasKey(user => user.Id);
            Property(user => user.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // No inverse navigation is given, so Entity Framework keeps this many-to-many
            // relationship in its own join table.
            HasMany(u => u.MemberOf).WithMany();
            // Each element of these collections must reference a user.
            HasMany(u => u.AllGroups).WithRequired();
            HasMany(u => u.AllSubordinates).WithRequired();
            HasMany(u => u.UsersMerged).WithRequired();
        }
    }
}
