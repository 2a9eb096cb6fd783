/*
 * Converts a domain dashboard into the full DashboardModel by copying its identity, sharing flag,
 * grid size and lock state, and by converting each widget through the injected widget presenter.
 * Widgets keep the order of the domain collection, and ToArray materialises them during the call,
 * so each widget is presented once per call.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using RestModelLib = Tallarel.SecurityDashboard.RestModels.Dashboard;
using RestWidgetLib = Tallarel.SecurityDashboard.RestModels.Widget;
using DomainModelLib = Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Dashboards
{
    public class DashboardPresenter : IPresenter<DomainModelLib.Dashboard, DashboardModel>
    {
        /// <summary>
        /// Widget presenter supplied by the constructor; its WidgetSimpleModel output is the
        /// element type of the Widgets array.
        /// </summary>
        private readonly IPresenter<DomainModelLib.Widget, RestWidgetLib.WidgetSimpleModel> _widgetPresenter;

        public DashboardPresenter(
            IPresenter<DomainModelLib.Widget, RestWidgetLib.WidgetSimpleModel> widgetPresenter)
        {
            _widgetPresenter = widgetPresenter;
        }

        public DashboardModel Present(DomainModelLib.Dashboard presentable)
        {
            return new RestModelLib.DashboardModel
            {
                Id = presentable.Id,
                Name = presentable.Name,
                ShareEnabled = presentable.ShareEnabled,
                GridColumns = presentable.GridColumns,
                GridRows = presentable.GridRows,
                Widgets = presentable.Widgets.Select(w => _widgetPresenter.Present(w)).ToArray(),
                Locked = presentable.Locked
            };
        }
    }
}
