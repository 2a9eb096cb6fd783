/*
 * Builds the REST model for the unclosed-tickets statistics widget. For category statistics
 * limited to selected categories, it also loads those categories from the data service and maps
 * each one through the category presenter. Every other combination of statistic type and filter
 * leaves Categories null, so the data service is called only when a selection applies.
 */
using System.Linq;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk
{
    public class UnclosedTicketsStatisticsWidgetPresenter : IPresenter<UnclosedTicketsStatisticsWidget, RestModels.Widget.Helpdesk.UnclosedTicketsStatisticsWidget>
    {
        private readonly ICategoriesDataService _categoriesDataService;
        private readonly IPresenter<Category, RestModels.Widget.Category> _categoryPresenter;
        private readonly IWidgetAccessService _widgetAccessService;

        public UnclosedTicketsStatisticsWidgetPresenter(IWidgetAccessService widgetAccessService,
            ICategoriesDataService categoriesDataService, IPresenter<Category, RestModels.Widget.Category> categoryPresenter)
        {
            _widgetAccessService = widgetAccessService;
            _categoriesDataService = categoriesDataService;
            _categoryPresenter = categoryPresenter;
        }

        public RestModels.Widget.Helpdesk.UnclosedTicketsStatisticsWidget Present(UnclosedTicketsStatisticsWidget presentable)
        {
            // Both conditions must hold. For example, StatisticType Category with CategoryFilter
            // Selected yields the included ids as an array. Category with any other filter, or any
            // other statistic type, yields null.
            var includedCategoryIds = presentable.StatisticType == UnclosedTicketsStatisticType.Category &&
                presentable.CategoryFilter == CategoryFilter.Selected
                ? presentable.IncludedCategories.ToArray()
                : null;

            // A null id array skips the lookup entirely, while an empty selection still calls
            // GetCategories with an empty array. The null then flows through the null-conditional
            // Select into a null Categories.
            var categories = includedCategoryIds != null ? _categoriesDataService.GetCategories(includedCategoryIds) : null;

            var restModelUnclosedTicketsWidget = new RestModels.Widget.Helpdesk.UnclosedTicketsStatisticsWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                DashboardId = presentable.Dashboard.Id,
                Row = presentable.Row,
                Column = presentable.Column,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                StatisticType = presentable.StatisticType,
                CategoryFilter = presentable.CategoryFilter,
                Categories = categories?.Select(_categoryPresenter.Present).ToArray()
            };

            restModelUnclosedTicketsWidget.LastUpdateDateTime = presentable.LastUpdateDateTime;

            return restModelUnclosedTicketsWidget;
        }
    }
}
