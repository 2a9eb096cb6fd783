/*
 * Checks that a new widget can be placed on its target dashboard. Subclasses call
 * ValidateGeneralData with the request. It loads the dashboard, rejects deleted or locked
 * dashboards and out-of-range cells, then builds a widget of the requested type through the
 * factory to learn its width and height. Each failed check throws an ArgumentException<NewWidget>
 * through Require, so a normal return means the placement passed every check.
 */
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets
{
    public abstract class BaseWidgetConverter
    {
        protected readonly IDashboardRepository _dashboardRepository;
        private readonly IWidgetFactory _widgetFactory;

        protected BaseWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory)
        {
            _widgetFactory = widgetFactory;
            _dashboardRepository = dashboardRepository;
        }

        protected void ValidateGeneralData(NewWidget restModel)
        {
            var dashboard = _dashboardRepository.Get(restModel.DashboardId);

            Require.IsFalse<ArgumentException<NewWidget>>(dashboard.Deleted, () => new ArgumentException<NewWidget>("Can't add widget to deleted dashboard!", ExceptionType.Undefined));
            Require.IsFalse<ArgumentException<NewWidget>>(dashboard.Locked, () => new ArgumentException<NewWidget>("Can't add widget to hidden dashboard!", ExceptionType.Undefined));
            // Column is a zero-based index: on a 4-column grid, 0 to 3 pass, while 4 or -1 throw.
            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridColumns > restModel.Column && restModel.Column >= 0, () => new ArgumentException<NewWidget>("Column index out of range!", ExceptionType.Undefined));
            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridRows > restModel.Row && restModel.Row >= 0, () => new ArgumentException<NewWidget>("Row index out of range!", ExceptionType.Undefined));
            Require.IsTrue<ArgumentException<NewWidget>>(dashboard.GridColumns*dashboard.GridRows > dashboard.Widgets.Count, () => new ArgumentException<NewWidget>("Can't add widget to full dashboard!", ExceptionType.Undefined));

            // The widget is created only to read its size and is not added to the dashboard here.
            var widget = _widgetFactory.CreateWidget(restModel.Type);
            var widgetWidth = widget.Width;
            var widgetHeight = widget.Height;

            // The span must end inside the grid: width 2 at column 3 of a 4-column grid gives 5,
            // which exceeds 4 and throws.
            Require.IsTrue<ArgumentException<NewWidget>>(restModel.Column + widget.Width <= dashboard.GridColumns, () => new ArgumentException<NewWidget>("Can't add widget on this position!", ExceptionType.Undefined));
            Require.IsTrue<ArgumentException<NewWidget>>(restModel.Row + widget.Height <= dashboard.GridRows, () => new ArgumentException<NewWidget>("Can't add widget on this position!", ExceptionType.Undefined));

            var widgets = dashboard.Widgets.ToList();

            // A replaced widget is dropped from the copy used for the occupancy check, so the
            // cells it frees count as empty; filtering a copy leaves the dashboard's own
            // collection unchanged.
            if (restModel.ReplacedWidgetId.HasValue)
                widgets = widgets.Where(w => w.Id != restModel.ReplacedWidgetId.Value).ToList();

            Require.IsTrue<ArgumentException<NewWidget>>(new WidgetPositionValidator(dashboard.GridColumns, dashboard.GridRows, widgets).IsEmpty(restModel.Column, restModel.Row, widgetWidth, widgetHeight), () => new ArgumentException<NewWidget>("Can't add widget to taken cell  dashboard!", ExceptionType.Undefined));
        }
    }
}
