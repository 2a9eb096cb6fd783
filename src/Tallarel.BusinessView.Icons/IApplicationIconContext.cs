/*
 * Exposes the Entity Framework set of application icons that the repository queries.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.AppIcons;

namespace Tallarel.BusinessView.Icons
{
	public interface IApplicationIconContext
	{
		DbSet<ApplicationIcon> ApplicationIcons { get; set; }
	}
}
