/*
 * Presents the BitLocker data-guard widget through the shared base mapping and adds no fields
 * beyond the common data-guard set.
 */
using Tallarel.SecurityDashboard.Widgets;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets.DataGuard
{
    public class BitLockerWidgetPresenter : BaseDataGuardWidgetPresenter<DomainModel.Dashboard.DataGuard.BitLockerWidget,
        RestModels.Widget.DataGuard.BitLockerWidget>
    {
        public BitLockerWidgetPresenter(IWidgetAccessService widgetAccessService) : base(widgetAccessService)
        {
        }
    }
}
