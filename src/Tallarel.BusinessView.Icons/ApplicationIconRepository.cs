/*
 * Looks up one application icon by hash in the injected context's icon set, raising a not-found
 * exception rather than returning null.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Icons
{
	public class ApplicationIconRepository : IApplicationIconRepository
	{
		private readonly IApplicationIconContext _context;

		public ApplicationIconRepository(IApplicationIconContext context)
		{
			_context = context;
		}

		public ApplicationIcon Get(string iconHash)
		{
			// SingleOrDefault throws if two icons share a hash.
			var appIcon = _context.ApplicationIcons.SingleOrDefault(x => x.IconHash == iconHash);
			if (appIcon == null)
			{
				throw new NotFoundException<ApplicationIcon>("Icon was not found");
			}

			return appIcon;
		}
	}
}
