/*
 * Maps UserUserSubordinate to interoperability.UserAllSubordinates, one row per pair of user and
 * subordinate, keyed on both ids so each pair can appear only once.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserUserSubordinateConfiguration : EntityTypeConfiguration<UserUserSubordinate>
	{
		public UserUserSubordinateConfiguration()
		{
			ToTable("interoperability.UserAllSubordinates");
			HasKey(userUserSubordinate => new { userUserSubordinate.UserId, userUserSubordinate.SubordinateId });
			Property(userUserSubordinate => userUserSubordinate.UserId).HasColumnName("User_Id");
			// SubordinateId is read from the UserSubordinate_Id column, whose name differs from
			// the property name.
			Property(userUserSubordinate => userUserSubordinate.SubordinateId).HasColumnName("UserSubordinate_Id");
		}
	}
}
