/*
 * Turns a batch of widget position requests into updaters after checking the batch as a whole. The
 * requested ids are matched against stored widgets, and the matches must all belong to one
 * dashboard. No two entries may name the same cell. Only then is each entry handed to the injected
 * single-entry converter.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.RestModels.Widget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    internal class MultiWidgetPositionUpdateConverter : IRestModelConverter<WidgetPositionUpdate[], List<WidgetPositionUpdater>>
    {
        private readonly IRestModelConverter<WidgetPositionUpdate, WidgetPositionUpdater> _widgetPositionUpdaterConverter;
        private readonly IWidgetRepository _widgetRepository;

        public MultiWidgetPositionUpdateConverter(IWidgetRepository widgetRepository, IRestModelConverter<WidgetPositionUpdate, WidgetPositionUpdater> widgetPositionUpdaterConverter)
        {
            _widgetRepository = widgetRepository;
            _widgetPositionUpdaterConverter = widgetPositionUpdaterConverter;
        }

        public List<WidgetPositionUpdater> Convert(WidgetPositionUpdate[] restModel)
        {
            var widgetIds = restModel.Select(w => w.Id).ToArray();

            // Widgets whose ids are not found are skipped, so unknown ids do not count toward
            // the dashboard check below.
            var widgets = _widgetRepository.GetAll().Where(w => widgetIds.Contains(w.Id));

            // The filtered query is evaluated here. If no id matches, including for an empty
            // request, the distinct count is 0 and the batch is rejected, just as when the widgets
            // span two dashboards.
            Require.IsTrue<ArgumentException<MultiWidgetPositionUpdate>>(widgets.Select(w => w.Dashboard.Id).Distinct().Count() == 1, () => new ArgumentException<MultiWidgetPositionUpdate>("Only one dashboard allowed to update!", ExceptionType.Undefined));
            // Compares the positions in the request; any two entries naming the same cell make the
            // batch fail.
            Require.IsTrue<ArgumentException<MultiWidgetPositionUpdate>>(restModel.Select(w => new WidgetPosition { Column = w.Column, Row = w.Row }).Distinct().Count() == restModel.Length, () => new ArgumentException<MultiWidgetPositionUpdate>("Widget positions must be unique!", ExceptionType.Undefined));

            // The result keeps request order, one updater per entry, and this includes entries
            // whose ids matched no stored widget.
            return restModel.Select(w => _widgetPositionUpdaterConverter.Convert(w)).ToList();
        }
    }
}
