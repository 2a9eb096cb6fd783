/*
 * Converts one domain View into a REST EndUserView by switching on its ViewType and building a new
 * EndUserView with the same-named REST enum value.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using EndUserViewType = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.EndUserViewType;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    /// <summary>
    /// Maps the end user's ticket views one-to-one onto end-user view types. Any other view type throws
    /// NotSupportedException, not the ArgumentOutOfRangeException the filter presenter uses.
    /// </summary>
    public class EndUserViewPresenter : IPresenter<View, EndUserView>
    {
        /// <summary>
        /// A null presentable throws NullReferenceException at the switch before any mapping
        /// happens.
        /// </summary>
        public EndUserView Present(View presentable)
        {
            switch (presentable.ViewType)
            {
                // The domain and REST ViewType enums are separate types, so a new domain view type
                // reaches the default branch until a case is added here.
                case DomainModel.CustomFiltering.ViewType.WatchedTickets:
                    return new EndUserView {ViewType = EndUserViewType.WatchedTickets};
                case DomainModel.CustomFiltering.ViewType.MyTickets:
                    return new EndUserView { ViewType = EndUserViewType.MyTickets };
                case DomainModel.CustomFiltering.ViewType.NeedsMyApproval:
                    return new EndUserView { ViewType = EndUserViewType.NeedsMyApproval };
                default:
                    // string.Format renders the enum by name, so the message names the rejected
                    // view type; an undefined numeric value shows as its number.
                    throw new NotSupportedException(string.Format("ViewType {0} is not supported in EndUserViewPresenter", presentable.ViewType));
            }
        }
    }
}
