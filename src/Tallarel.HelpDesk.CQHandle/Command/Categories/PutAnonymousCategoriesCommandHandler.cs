using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.HelpDesk.App.Extensions.Categories;
using Tallarel.HelpDesk.Domain.Command.Categories;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.HelpDesk.CQHandle.Command.Categories
{
	public class PutAnonymousCategoriesCommandHandler :
		BaseHandler, ICommandHandler<PutAnonymousCategoriesCommand>
	{
		private readonly ICategoryRepository _categoryRepository;

		public PutAnonymousCategoriesCommandHandler(ICategoryRepository categoryRepository)
		{
			_categoryRepository = categoryRepository;
		}

		public async Task<bool> HandleCommand(PutAnonymousCategoriesCommand cmd)
		{
			var currentList = await _categoryRepository.GetAnonymousCategories().ToListAsync();
			var newList = cmd.CategoryIds.ToList();

			//z za dawnej listy bierzemy te co sa na nowej dla supporcli dajemy false dla tych co sa i tak dajemy Tern
			//a potem wrzucamy te ktorych nie bylo
			foreach (var item in currentList)
			{
				// Every flag is cleared first, so an empty request leaves no category open to
				// anonymous tickets, and a duplicate id is simply set to true twice.
				item.AvailableForAnonymousTicket = false;
			}

			foreach (var id in newList)
			{
				// Reusing the instance already loaded means the cleared flag and the new flag land
				// on one object. Only ids missing from the current list are queried from the
				// store.
				var category = currentList.FirstOrDefault(c => c.Id == id)
					?? await _categoryRepository.GetAll().FirstOrDefaultAsync(c => c.Id == id);

				if (category == null)
				{
					// Flags changed before the throw stay changed on the loaded objects.
					throw new NotFoundException<Category>(id);
				}

				category.AvailableForAnonymousTicket = true;
			}

			return true;

		}
	}
}
