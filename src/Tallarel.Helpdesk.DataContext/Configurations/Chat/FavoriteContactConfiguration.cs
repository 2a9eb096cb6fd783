/*
 * Configures favorite contacts as Id-keyed rows linking two required users, the owner and the
 * favorited one, with no inverse collections.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat;

public class FavoriteContactConfiguration
	: EntityTypeConfiguration<FavoriteContact>
{
	public FavoriteContactConfiguration()
		: base()
	{
		HasKey(f => f.Id);

		_ = HasRequired(f => f.FavoriteUser)
			.WithMany();

		_ = HasRequired(f => f.User)
			.WithMany();
	}
}
