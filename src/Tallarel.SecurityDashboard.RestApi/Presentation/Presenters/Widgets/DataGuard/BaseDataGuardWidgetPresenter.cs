/*
 * Maps any data-guard domain widget to its REST counterpart. It copies identity, layout, map, lock
 * and timestamp fields, asks the access service whether the widget is read-only, and applies the
 * sort field once the object is built. Subclasses only choose the two concrete types, and the
 * new() constraint is what lets Present construct the REST object itself.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard
{
    public class
        BaseDataGuardWidgetPresenter<TDomainModelWidget, TRestModelWidget> : IPresenter<TDomainModelWidget, TRestModelWidget>
            where TDomainModelWidget : BaseDataGuardWidget
            where TRestModelWidget : RestModels.Widget.DataGuard.BaseDataGuardWidget, new()
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public BaseDataGuardWidgetPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        public TRestModelWidget Present(TDomainModelWidget presentable)
        {
            // Preconditions: the domain widget must also be a WidgetWithMap, or the MapId cast
            // throws InvalidCastException. Dashboard must also be set, or reading DashboardId
            // throws.
            var widget = new TRestModelWidget
            {
                Id = presentable.Id,
                Label = presentable.Label,
                Row = presentable.Row,
                Column = presentable.Column,
                MapId = ((WidgetWithMap)presentable).MapId,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime,
                DashboardId = presentable.Dashboard.Id,
            };

            widget.SetSortFiled(presentable.SortField);

            return widget;
        }
    }
}
