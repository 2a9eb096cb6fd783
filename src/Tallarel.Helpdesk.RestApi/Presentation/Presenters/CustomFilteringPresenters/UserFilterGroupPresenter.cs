/*
 * Builds user filter groups: ticket category filters are left out, each remaining domain filter is
 * converted by the injected single-filter presenter, and the results are grouped by FilterType.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Filter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class UserFilterGroupPresenter : IPresenter<IEnumerable<Filter>, IEnumerable<UserFilterGroup>>
    {
        private readonly ICategoryFolderService _categoryFolderService;
        private readonly IPresenter<Filter, RestModels.Resources.CustomFiltering.Filter> _userFilterPresenter;

        public UserFilterGroupPresenter(IPresenter<Filter, RestModels.Resources.CustomFiltering.Filter> userFilterPresenter, ICategoryFolderService categoryFolderService)
        {
            _userFilterPresenter = userFilterPresenter;
            _categoryFolderService = categoryFolderService;
        }

        public IEnumerable<UserFilterGroup> Present(IEnumerable<Filter> presentable)
        {
            // Deferred: the input is read and the injected presenter is called only when the
            // returned groups are enumerated, and again on each further enumeration.
            var filters = presentable.Where(f => !(f is TicketCategoryFilter)).Select(filter => _userFilterPresenter.Present(filter));
            // Groups follow the order in which each FilterType first appears among the converted
            // filters.
            var groups = filters.GroupBy(f => f.FilterType);
            return groups.Select(grouping => new UserFilterGroup
            {
                FilterType =  grouping.Key,
                Filters = grouping.ToList()
            });
        }
    }
}
