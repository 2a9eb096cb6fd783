/*
 * Produces a type-agnostic summary of any widget: the shared identity, layout, lock and timestamp
 * fields plus the widget's type value. Readonly is decided by the widget access service, just as
 * in the type-specific presenters. It reads only base Widget members, so no cast or facade
 * dispatch is involved.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.Widgets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets
{
    public class WidgetSimpleModelPresenter : IPresenter<Widget, WidgetSimpleModel>
    {
        private readonly IWidgetAccessService _widgetAccessService;

        public WidgetSimpleModelPresenter(IWidgetAccessService widgetAccessService)
        {
            _widgetAccessService = widgetAccessService;
        }

        /// <summary>
        /// Works for every Widget subclass because nothing type-specific is read. Dashboard must be
        /// non-null, since DashboardId is taken from presentable.Dashboard.Id.
        /// </summary>
        public WidgetSimpleModel Present(Widget presentable)
        {
            return new WidgetSimpleModel
            {
                Id = presentable.Id,
                Label = presentable.Label,
                Column = presentable.Column,
                Row = presentable.Row,
                DashboardId = presentable.Dashboard.Id,
                Type = presentable.WidgetType,
                Readonly = _widgetAccessService.IsWidgetReadonly(presentable),
                LockedFreemium = presentable.Locked,
                LastUpdateDateTime = presentable.LastUpdateDateTime
            };
        }
    }
}
