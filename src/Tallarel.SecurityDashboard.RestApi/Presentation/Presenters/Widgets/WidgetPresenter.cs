/*
 * Turns any domain widget into its REST model. It reads the widget's WidgetType, downcasts the
 * widget to the matching concrete domain class and hands it to the presenter facade, passing the
 * concrete source and REST target types as generic arguments. The facade supplies the presenter
 * for that pair, so this class only routes and fills in no fields itself. Widget types span the
 * Network, Users, Inventory, Helpdesk, DataGuard and SmartTime areas. Any WidgetType value without
 * a case ends in an exception.
 */
namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets
{
    using System;
    using Tallarel.nVision.Web.Exceptions;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard;
    using SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Helpdesk;
    using SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Inventory;
    using SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Network;
    using SecurityDashboard.RestApi.Presentation.Presenters.Widgets.Users;
    using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.SmartTime;
    using SecurityDashboard.Widgets;
    using RestModels.Widget;
    using DomainModel.Dashboard;
    using DomainModel.Dashboard.DataGuard;
    using DomainModel.Dashboard.Helpdesk;
    using DomainModel.Dashboard.Inventory;
    using DomainModel.Dashboard.Network;
    using DomainModel.Dashboard.Users;
    using WidgetType = Tallarel.SecurityDashboard.RestModels.Widget.WidgetType;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

    /// <summary>
    /// Serves as the general Widget-to-WidgetModel presenter. Every concrete REST type returned
    /// from the switch must convert implicitly to WidgetModel for these returns to compile.
    /// </summary>
    public class WidgetPresenter : IPresenter<Widget, WidgetModel>
    {
        /// <summary>
        /// The only dependency: all type-specific work goes through it, so this class holds no
        /// widget state.
        /// </summary>
        private readonly IPresenterFacade _presenterFacade;

        public WidgetPresenter(IPresenterFacade presenterFacade)
        {
            _presenterFacade = presenterFacade;
        }

        /// <summary>
        /// Dispatch relies on WidgetType and the runtime class agreeing. A widget whose WidgetType
        /// says CounterWidget but whose object is another class fails at the cast with
        /// InvalidCastException before the facade is reached. Adding a widget type needs a case
        /// here that names the same domain type in the generic argument and in the cast. It also
        /// needs a presenter the facade can supply for that pair.
        /// </summary>
        public WidgetModel Present(Widget presentable)
        {
            // WidgetType here is the alias for the REST model enum declared in the using
            // directives, so the case labels are REST enum members even though the value is read
            // from the domain widget.
            switch (presentable.WidgetType)
            {
                // The first five cases map Network-area domain widgets to their Network REST
                // counterparts, with each source type written out with its full DomainModel
                // namespace.
                case WidgetType.EventsViewerWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Network.EventsViewerWidget, RestModels.Widget.Network.EventsViewerWidget>((DomainModel.Dashboard.Network.EventsViewerWidget) presentable);
                case WidgetType.RecentlyDetectedDevicesWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Network.RecentlyDetectedDevicesWidget, RestModels.Widget.Network.RecentlyDetectedDevicesWidget>((DomainModel.Dashboard.Network.RecentlyDetectedDevicesWidget) presentable);
                case WidgetType.CounterWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Network.CounterWidget, RestModels.Widget.Network.CounterWidget>((DomainModel.Dashboard.Network.CounterWidget) presentable);
                case WidgetType.ServiceResponseTimeWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Network.ServiceResponseTimeWidget, RestModels.Widget.Network.ServiceResponseTimeWidget>((DomainModel.Dashboard.Network.ServiceResponseTimeWidget) presentable);
                case WidgetType.MapWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Network.MapWidget, RestModels.Widget.Network.MapWidget>((DomainModel.Dashboard.Network.MapWidget) presentable);
                // This Users-area case sits among the Network and Inventory cases. Case order does
                // not change which branch runs, because each label is matched by value.
                case WidgetType.ViolationRegistryWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.ViolationRegistryWidget, RestModels.Widget.Users.ViolationRegistryWidget>((DomainModel.Dashboard.Users.ViolationRegistryWidget) presentable);
                case WidgetType.HardwareConfigurationChangesWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Inventory.HardwareConfigurationChangesWidget, RestModels.Widget.Inventory.HardwareConfigurationChangesWidget>((DomainModel.Dashboard.Inventory.HardwareConfigurationChangesWidget) presentable);
                case WidgetType.SoftwareConfigurationChangesWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Inventory.SoftwareConfigurationChangesWidget, RestModels.Widget.Inventory.SoftwareConfigurationChangesWidget>((DomainModel.Dashboard.Inventory.SoftwareConfigurationChangesWidget) presentable);
                case WidgetType.ResourcesChangesWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Inventory.ResourcesChangesWidget, RestModels.Widget.Inventory.ResourcesChangesWidget>((DomainModel.Dashboard.Inventory.ResourcesChangesWidget) presentable);
                case WidgetType.WebsitesVisitsRankingWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.WebsitesVisitsRankingWidget, RestModels.Widget.Users.WebsitesVisitsRankingWidget>((DomainModel.Dashboard.Users.WebsitesVisitsRankingWidget) presentable);
                // The two application-usage rankings are distinct enum values and distinct
                // classes, so each needs its own case even though their REST models share every
                // field except the type itself.
                case WidgetType.ApplicationsUsageByActivityTimeRankingWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget, RestModels.Widget.Users.ApplicationsUsageByActivityTimeRankingWidget>((DomainModel.Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget) presentable);
                case WidgetType.ApplicationsUsageByTotalTimeRankingWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget, RestModels.Widget.Users.ApplicationsUsageByTotalTimeRankingWidget>((DomainModel.Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget) presentable);
                case WidgetType.PrintingRankingWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.PrintingRankingWidget, RestModels.Widget.Users.PrintingRankingWidget>((DomainModel.Dashboard.Users.PrintingRankingWidget) presentable);
                case WidgetType.NetworkUsageRankingWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Users.NetworkUsageRankingWidget, RestModels.Widget.Users.NetworkUsageRankingWidget>((DomainModel.Dashboard.Users.NetworkUsageRankingWidget) presentable);
                // Helpdesk cases follow. The REST targets for SLA metric warnings and
                // exceeded-metric tickets are named through an extra namespace level,
                // RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget and
                // RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric.
                case WidgetType.UnclosedTicketsStatisticsWidget:
                    return _presenterFacade.Present<UnclosedTicketsStatisticsWidget, RestModels.Widget.Helpdesk.UnclosedTicketsStatisticsWidget>((UnclosedTicketsStatisticsWidget) presentable);
                case WidgetType.NewestTicketsWidget:
                    return _presenterFacade.Present<DomainModel.Dashboard.Helpdesk.NewestTicketsWidget, RestModels.Widget.Helpdesk.NewestTicketsWidget>((DomainModel.Dashboard.Helpdesk.NewestTicketsWidget) presentable);           
                case WidgetType.UpcomingSLAMetricWarningsWidget:
                    return _presenterFacade.Present<UpcomingSLAMetricWarningsWidget, RestModels.Widget.Helpdesk.UpcomingSLAMetricWarningsWidget.UpcomingSLAMetricWarningsWidget>((UpcomingSLAMetricWarningsWidget) presentable);
                case WidgetType.LatestTicketsWithExceedMetricWidget:
                    return _presenterFacade.Present<LatestTicketsWithExceedMetricWidget, RestModels.Widget.Helpdesk.LatestTicketsWithExceedMetric.LatestTicketsWithExceedMetricWidget>((LatestTicketsWithExceedMetricWidget) presentable);           
                case WidgetType.OldestTicketsWidget:
                    return _presenterFacade.Present<OldestTicketsWidget, RestModels.Widget.Helpdesk.OldestTicketsWidget>((OldestTicketsWidget) presentable);           
                // DataGuard cases, then SmartTime cases. The bare type names in these generic
                // arguments and casts resolve through the using directives above, so changing
                // those directives changes which types these cases bind to.
                case WidgetType.RecentFileOperationsWidget:
                    return _presenterFacade.Present<RecentFileOperationsWidget, RestModels.Widget.DataGuard.RecentFileOperationsWidget>((RecentFileOperationsWidget) presentable);
                case WidgetType.FirewallWidget:
                    return _presenterFacade.Present<FirewallWidget, RestModels.Widget.DataGuard.FirewallWidget>((FirewallWidget) presentable);
                case WidgetType.BitLockerWidget:
                    return _presenterFacade.Present<BitLockerWidget, RestModels.Widget.DataGuard.BitLockerWidget>((BitLockerWidget) presentable);
                case WidgetType.AntivirusWidget:
                    return _presenterFacade.Present<AntivirusWidget, RestModels.Widget.DataGuard.AntivirusWidget>((AntivirusWidget)presentable);           
                case WidgetType.RecentlyConnectedDevicesWidget:
                    return _presenterFacade.Present<RecentlyConnectedDevicesWidget, RestModels.Widget.DataGuard.RecentlyConnectedDevicesWidget>((RecentlyConnectedDevicesWidget)presentable);
                case WidgetType.UnproductiveTimeRankingWidget:
                    return _presenterFacade.Present<UnproductiveTimeRankingWidget, RestModels.Widget.SmartTime.UnproductiveTimeRankingWidget>((UnproductiveTimeRankingWidget)presentable);
                case WidgetType.ProductivityRankingWidget:
                    return _presenterFacade.Present<ProductivityRankingWidget, RestModels.Widget.SmartTime.ProductivityRankingWidget>((ProductivityRankingWidget)presentable);
                // Reached for any WidgetType value without a case above, including an enum member
                // not listed here or an undefined numeric value. The message embeds the value, so
                // an undefined 42 gives "Widget 42 is not supported!".
                default:
                    throw new ArgumentException<Widget>($"Widget {presentable.WidgetType} is not supported!", ExceptionType.Undefined);
            }
        }
    }
}
