/*
 * Keys user details by Id and requires each details row to point at a user.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations;

public class UserDetailsConfiguration : EntityTypeConfiguration<UserDetails>
{
    public UserDetailsConfiguration()
    {
        HasKey(s => s.Id);
        HasRequired(s => s.User);
    }
}
