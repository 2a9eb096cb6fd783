/*
 * Maps the user-to-subordinate link entity to the UserAllSubordinates table, keyed on the user and
 * subordinate ids, so the same pair cannot be stored twice.
 */
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Tallarel.Interoperability.DomainModel.Users;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations
{
    #pragma warning disable 693
    [UsedImplicitly]
    internal class UserUserSubordinateConfiguration : EntityTypeConfiguration<UserUserSubordinate>
    {
        public UserUserSubordinateConfiguration()
        {
            ToTable("UserAllSubordinates");
            HasKey(userUserSubordinate => new { userUserSubordinate.UserId, userUserSubordinate.SubordinateId });
            Property(userUserSubordinate => userUserSubordinate.UserId).HasColumnName("User_Id");
            // The property is named SubordinateId, but its column is UserSubordinate_Id.
            Property(userUserSubordinate => userUserSubordinate.SubordinateId).HasColumnName("UserSubordinate_Id");
        }
    }
}
