/*
 * Answers a categories-tree request by fetching the category folder tree from the folder tree
 * service and passing each element of it through the injected presenter into the response list.
 * Both collaborators arrive through the constructor and are only read afterwards, so the handler
 * keeps no per-request state.
 */
using System.Linq;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class CategoriesTreeHandler : IHandle<CategoriesTreeModel>
    {
        private readonly IPresenter<CategoryFolderTree, CategoryTreeItemBase> _categoryFolderTreePresenter;
        private readonly ICategoryFolderTreeService _categoryFolderTreeService;

        public CategoriesTreeHandler(
            ICategoryFolderTreeService categoryFolderTreeService,
            IPresenter<CategoryFolderTree, CategoryTreeItemBase> categoryFolderTreePresenter
            )
        {
            _categoryFolderTreeService = categoryFolderTreeService;
            _categoryFolderTreePresenter = categoryFolderTreePresenter;
        }

        public IResponse Handle(CategoriesTreeModel request)
        {
            // Only the tree is used; the second value from the service is discarded. With no end
            // user the category type filters nothing, so this is the whole tree of both types.
            var (categoryTree, _) = _categoryFolderTreeService.Get(CategoryTypeMode.Tickets, null);
            // Each tree element is presented on its own, and ToList produces the finished list
            // now, so the response does not hold a deferred query over the service's tree.
            return new CategoriesTree()
            {
                Data = categoryTree.Select(c => _categoryFolderTreePresenter.Present(c)) .ToList()
            };
        }
    }
}
