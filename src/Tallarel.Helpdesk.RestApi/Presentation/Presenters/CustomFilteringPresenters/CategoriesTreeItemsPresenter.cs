/*
 * Turns a set of category tree items into a list of REST filters. It sorts the items by Order and
 * passes each one to the single-item presenter given to the constructor, which builds any nesting
 * below that item.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class CategoriesTreeItemsPresenter : IPresenter<IEnumerable<CategoriesTreeItemBase>, IEnumerable<Filter>>
    {
        private readonly IPresenter<CategoriesTreeItemBase, Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter>
            _categoriesTreePresenter;

        public CategoriesTreeItemsPresenter(
            IPresenter<CategoriesTreeItemBase, Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter>
                categoriesTreePresenter)
        {
            _categoriesTreePresenter = categoriesTreePresenter;
        }

        /// <summary>
        /// ToList runs the per-item presenter once, inside this call, so a caller that enumerates
        /// the result again does not repeat the work. OrderBy is stable, so items with equal Order
        /// keep their input order.
        /// </summary>
        public IEnumerable<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter> Present(
            IEnumerable<CategoriesTreeItemBase> presentable) =>
            presentable.OrderBy(p => p.Order).Select(p => _categoriesTreePresenter.Present(p)).ToList();
    }
}
