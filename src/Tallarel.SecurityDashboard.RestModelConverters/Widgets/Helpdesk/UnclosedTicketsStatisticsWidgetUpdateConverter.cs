/*
 * Builds an updater for an unclosed-tickets statistics widget that holds only the settings that
 * differ from what is stored. Convert loads the widget by key, casts it to the domain type, and
 * sets StatisticType and CategoryFilter updates when they change. Category ids are kept only when
 * the statistic is by category and the filter is Selected; in that case a changed set must hold
 * between one and ten ids. In every other case any stored categories are cleared.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;
using Tallarel.Vision.Web.PropertyUpdater;
using UnclosedTicketsStatisticsWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk.UnclosedTicketsStatisticsWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk
{
    internal class UnclosedTicketsStatisticsWidgetUpdateConverter : IRestUpdateModelConverter<UpdateUnclosedTicketsStatisticsWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public UnclosedTicketsStatisticsWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateUnclosedTicketsStatisticsWidget restModel)
        {
            // The cast throws InvalidCastException if the key belongs to a widget of another type.
            var currentWidget = (UnclosedTicketsStatisticsWidget)_widgetRepository.Get(pkey);

            var result = new UpdateUnclosedTicketsStatisticsWidgetUpdater(pkey, restModel.Label, currentWidget.Label);

            if (currentWidget.StatisticType != restModel.StatisticType)
            {
                result.StatisticType = PropertyUpdater<UnclosedTicketsStatisticType>.Update(restModel.StatisticType);
            }

            if (currentWidget.CategoryFilter != restModel.CategoryFilter)
            {
                result.CategoryFilter = PropertyUpdater<CategoryFilter>.Update(restModel.CategoryFilter);
            }

            if (restModel.StatisticType == UnclosedTicketsStatisticType.Category && restModel.CategoryFilter == CategoryFilter.Selected)
            {

                // The ids are compared as sorted sequences, so order is ignored. For example,
                // requested {B, A} against stored {A, B} match and leave CategoryIds unset, while
                // a count mismatch short-circuits before any sorting.
                if (currentWidget.IncludedCategories.Count() != restModel.CategoryIds?.Length ||
                    !currentWidget.IncludedCategories.OrderBy(c => c)
                        .SequenceEqual(restModel.CategoryIds.OrderBy(c => c)))
                {
                    result.CategoryIds = PropertyUpdater<Guid[]>.Update(restModel.CategoryIds);

                    // The limits are checked only when the ids change, so an unchanged stored
                    // selection is not checked again. For example, 11 ids fail, 10 pass, and an
                    // empty array fails.
                    Require.IsTrue(result.CategoryIds.NewValue.Length != 0,
                        () => new
                            ArgumentException<UnclosedTicketsStatisticType>("No categories selected!"));

                    Require.IsTrue(result.CategoryIds.NewValue.Length <= 10,
                        () => new ArgumentException<UnclosedTicketsStatisticType>("Max 10 categories can by selected!"));
                }
            }
            else
            {
                // Any other statistic or filter clears stored categories by sending an empty
                // array. When no categories are stored, nothing is sent, so an already empty
                // selection yields no update.
                if (currentWidget.IncludedCategories != null && currentWidget.IncludedCategories.Any())
                {
                    result.CategoryIds = PropertyUpdater<Guid[]>.Update(Array.Empty<Guid>());
                }
            }
            return result;
        }
    }
}
