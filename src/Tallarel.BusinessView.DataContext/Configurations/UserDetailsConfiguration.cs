/*
 * Maps UserDetails with Id as key and a required User, so each row must reference a user.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class UserDetailsConfiguration : EntityTypeConfiguration<UserDetails>
	{
		public UserDetailsConfiguration()
		{
			HasKey(s => s.Id);
			HasRequired(s => s.User);
		}
	}
}
