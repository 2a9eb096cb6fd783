/*
 * Maps a domain view to one of two REST shapes, chosen by ViewType. Most types become a ViewSimple
 * that carries only the five shared fields. AbsentUserTickets becomes an AbsentUserTicketsView,
 * which also carries a user taken from the view's assignee condition. A ViewType with no case
 * throws.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class ViewPresenter : IPresenter<View, BaseView>
    {
        public BaseView Present(View presentable)
        {
            switch (presentable.ViewType)
            {
                case ViewType.Custom:
                case ViewType.AllTickets:
                case ViewType.AssignedToMe:
                case ViewType.WatchedTickets:
                case ViewType.MyTickets:
                case ViewType.GlobalAdminsCustom:
                case ViewType.NeedsMyApproval:
                    // All seven of these types share one plain shape and copy only Id, ViewType,
                    // Name, Show and Order; conditions are not included.
                    return new ViewSimple {Id = presentable.Id, ViewType = presentable.ViewType,Name = presentable.Name, Show = presentable.Show, Order = presentable.Order};
                case ViewType.AbsentUserTickets:
                    // Takes the first TicketAssigneeViewCondition among the view's conditions, or
                    // null if there is none.
                    var conditions = presentable.Conditions.OfType<TicketAssigneeViewCondition>().FirstOrDefault();
                    // AbsentUser is the last entry in that condition's Argument, converted with
                    // ToRest then AsUserExtended. It is null when there is no such condition or
                    // Argument is null or empty. Example: an Argument holding two users yields the
                    // second.
                    return new AbsentUserTicketsView
                    {
                        Id = presentable.Id,
                        ViewType = presentable.ViewType,
                        Name = presentable.Name,
                        Show = presentable.Show,
                        Order = presentable.Order,
                        AbsentUser = (conditions?.Argument?.Count ?? 0) != 0
                            ? conditions.Argument.LastOrDefault()?.ToRest().AsUserExtended() 
                            : null
                    };
                default:
                    // Any other ViewType throws ArgumentOutOfRangeException without a message.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
