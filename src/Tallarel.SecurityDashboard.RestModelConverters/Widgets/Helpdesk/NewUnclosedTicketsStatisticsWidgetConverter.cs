/*
 * Creates a new unclosed-tickets-statistics widget from a creation request. After general
 * validation, category statistics get extra checks on the chosen categories. The built widget
 * keeps a category filter and category ids only when the statistic type is Category.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.SecurityDashboard.Widgets;
using UnclosedTicketsStatisticsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.UnclosedTicketsStatisticsWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk
{
    public class NewUnclosedTicketsStatisticsWidgetConverter: BaseWidgetConverter, IRestModelConverter<NewUnclosedTicketsStatisticsWidget, UnclosedTicketsStatisticsWidget>
    {
        public NewUnclosedTicketsStatisticsWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory):
            base(dashboardRepository, widgetFactory)
        {
        }

        public UnclosedTicketsStatisticsWidget Convert(NewUnclosedTicketsStatisticsWidget restModel)
        {
            ValidateGeneralData(restModel);

            if (restModel.StatisticType == UnclosedTicketsStatisticType.Category) {
                // Unless the filter is All, CategoryIds must hold at least one id. A null array
                // makes the lifted comparison false, so it fails with "No category selected!".
                Require.IsTrue(restModel.CategoryFilter == CategoryFilter.All || restModel.CategoryIds?.Length > 0,
                    () => new ArgumentException<NewUnclosedTicketsStatisticsWidget>("No category selected!"));

                // When the filter is not All, 10 ids pass and 11 fail; a null array was already
                // rejected by the previous check.
                Require.IsTrue(restModel.CategoryFilter == CategoryFilter.All || restModel.CategoryIds?.Length <= 10,
                    () => new ArgumentException<NewUnclosedTicketsStatisticsWidget>("Max 10 categories can by selected!"));
            }

            return new UnclosedTicketsStatisticsWidget {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                StatisticType = restModel.StatisticType,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                CategoryFilter = restModel.StatisticType == UnclosedTicketsStatisticType.Category ? restModel.CategoryFilter : CategoryFilter.All,
                IncludedCategories = restModel.StatisticType == UnclosedTicketsStatisticType.Category &&
                                     restModel.CategoryFilter == CategoryFilter.Selected
                    ? restModel.CategoryIds
                    : null
            };
        }
    }
}
