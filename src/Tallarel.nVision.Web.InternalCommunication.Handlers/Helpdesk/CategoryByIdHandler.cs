/*
 * Looks up categories by a list of ids, deleted ones included, and returns them mapped through the
 * category presenter. The repository's full set, deleted categories included, is filtered by
 * membership in the request's ids, and each match is presented into the response list.
 */
using System.Linq;
using Tallarel.Helpdesk.Categories;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class CategoryByIdHandler : IHandle<CategoryById>
    {
        private readonly IHandlePresenter<Category, EventHub.Model.Response.Helpdesk.Category> _categoryPresenter;
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;

        public CategoryByIdHandler(
            ICategoryRepositoryWithDeleted categoryRepository,
            IHandlePresenter<Category, EventHub.Model.Response.Helpdesk.Category> categoryPresenter
            )
        {
            _categoryRepository = categoryRepository;
            _categoryPresenter = categoryPresenter;
        }

        public IResponse Handle(CategoryById request)
        {
            // The result follows the repository's order, not the request's. An id with no match is
            // dropped without error, a repeated id still yields one category, and an empty id list
            // gives an empty Data.
            var categories = _categoryRepository.GetAllWithDeleted().Where(c => request.CategoryIds.Contains(c.Id)).ToArray();
            return new Categories()
            {
                Data = categories.Select(_categoryPresenter.Present).ToList()
            };
        }
    }
}
