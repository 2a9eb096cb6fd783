using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using EndUserViewType = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.EndUserViewType;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    /// <summary>
    /// Maps domain list views one-to-one onto end-user view types. Any other view type throws
    /// NotSupportedException, not the ArgumentOutOfRangeException the filter presenter uses.
    /// </summary>
    public class EndUserViewPresenter : IPresenter<View, EndUserView>
    {
        public EndUserView Present(View presentable)
        {
            switch (presentable.ViewType)
            {
                case DomainModel.CustomFiltering.ViewType.ArticleListView:
                    return new EndUserView {ViewType = EndUserViewType.ArticleListView};
                case DomainModel.CustomFiltering.ViewType.TicketListView:
                    return new EndUserView { ViewType = EndUserViewType.TicketListView };
                case DomainModel.CustomFiltering.ViewType.NotificationListView:
                    return new EndUserView { ViewType = EndUserViewType.NotificationListView };
                default:
                    throw new NotSupportedException(string.Format("ViewType {0} is not supported in EndUserViewPresenter", presentable.ViewType));
            }
        }
    }
}
