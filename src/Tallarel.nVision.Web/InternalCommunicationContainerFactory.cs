/*
 * Maps internal-communication request models to the handler types that answer them, through
 * HubProvider.Register, with one method per module. nVisionWebService calls the BusinessView and
 * Helpdesk methods when those modules are active, each after initializing that module's
 * communication context with its container. It calls the SecurityDashboard method when that module
 * is active.
 */
using Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView.BaseHandlers;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;

namespace Tallarel.nVision.Web
{
    internal static class InternalCommunicationContainerFactory
    {
        /// <summary>
        /// Registers three productivity queries, each paired with its own base handler type.
        /// </summary>
        public static void BusinessViewRegisterHandlers()
        {
            HubProvider.Register<ProductivityUsersMostProductiveModel>(typeof(ProductivityUsersMostProductiveIndexBaseHandler));
            HubProvider.Register<ProductivityUsersMostUnProductiveModel>(typeof(ProductivityUsersMostUnProductiveIndexBaseHandler));
            HubProvider.Register<ProductivityUsersMostUnProductivityTime>(typeof(ProductivityUsersMostUnProductivityTimeBaseHandler));
        }

        /// <summary>
        /// Registers the unclosed-ticket lists and statistics, the category lookups and two SLA
        /// queries.
        /// </summary>
        public static void HelpDeskRegisterHandlers()
        {
            HubProvider.Register<OldestUnclosedTicketsModel>(typeof(OldestUnclosedTicketsBaseHandler));
            HubProvider.Register<NewestUnclosedTicketsModel>(typeof(NewestUnclosedTicketsBaseHandler));
            HubProvider.Register<UnclosedTicketStatisticsByCategoryModel>(typeof(UnclosedTicketStatisticsByCategoryBaseHandler));
            HubProvider.Register<UnclosedTicketStatisticsByPriorityModel>(typeof(UnclosedTicketStatisticsByPriorityBaseHandler));
            HubProvider.Register<UnclosedTicketStatisticsByStatusModel>(typeof(UnclosedTicketStatisticsByStatusBaseHandler));

            HubProvider.Register<CategoriesTreeModel>(typeof(CategoriesTreeBaseHandler));
            HubProvider.Register<CategoryById>(typeof(CategoryByIdBaseHandler));

            // These two are served by GenericBaseHandler, closed over the request model and a
            // specific handler, instead of by a dedicated base handler class.
            HubProvider.Register<UpcomingSLAMetricWarningsRequestModel>(typeof(GenericBaseHandler<UpcomingSLAMetricWarningsRequestModel, UpcomingSLAMetricWarningsHandler>));
            HubProvider.Register<LatestTicketsWithExceedMetricModel>(typeof(GenericBaseHandler<LatestTicketsWithExceedMetricModel, LatestTicketsWithExceedMetricHandler>));
        }

        public static void SecurityDashboardRegisterHandlers()
        {
        }
    }
}
