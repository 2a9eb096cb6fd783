/*
 * Contract for fetching one application icon by its hash.
 */
using Tallarel.BusinessView.DomainModel.AppIcons;

namespace Tallarel.BusinessView.Icons
{
	public interface IApplicationIconRepository
	{
		ApplicationIcon Get(string iconHash);
	}
}
