/*
 * Turns a filter type into a string for the REST layer. A FilterType holds a separate kind
 * property per filter subject. Present reads only the property that matches Subject and returns
 * its ToString.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Core.App;
    using Tallarel.Helpdesk.DomainModel.CustomFiltering;
    using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System;
    using System.Web;

    public class FilterTypePresenter : IPresenter<FilterType, string> {
        public string Present(FilterType presentable) {
            // Six subjects are handled; for example, a filter whose Subject is Article returns
            // ArticleFilterType as text. Any other Subject value throws NotSupportedException with
            // that value in the message.
            switch (presentable.Subject) {
            case FilterSubject.Ticket:
                return presentable.TicketFilterType.ToString();
            case FilterSubject.Article:
                return presentable.ArticleFilterType.ToString();
            case FilterSubject.TicketAssignment:
                return presentable.TicketAssignmentFilterType.ToString();
            case FilterSubject.TicketEvent:
                return presentable.TicketEventFilterType.ToString();
            case FilterSubject.Automation:
                return presentable.AutomationFilterType.ToString();
            case FilterSubject.Notification:
                return presentable.NotificationFilterType.ToString();
            default:
                throw new NotSupportedException("It's not supported FilterSubject to present: " + presentable.Subject);
            }
        }
    }
}
