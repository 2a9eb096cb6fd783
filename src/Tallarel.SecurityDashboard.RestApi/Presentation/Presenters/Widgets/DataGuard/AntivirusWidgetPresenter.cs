/*
 * Presents the antivirus data-guard widget through the shared base mapping; this subclass only
 * fixes the domain and REST types.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard
{
    public class AntivirusWidgetPresenter : BaseDataGuardWidgetPresenter<DomainModel.Dashboard.DataGuard.AntivirusWidget,
        RestModels.Widget.DataGuard.AntivirusWidget>
    {
        public AntivirusWidgetPresenter(IWidgetAccessService widgetAccessService) : base(widgetAccessService)
        {
        }
    }
}
