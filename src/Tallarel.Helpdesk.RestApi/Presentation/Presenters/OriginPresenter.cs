/*
 * Converts a live domain origin to its REST form by delegating entirely to the ToRest extension on
 * the domain type.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Core.Domain.Interface.Utils;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.TicketAssignments;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.RestModels.Resources;
    using Tallarel.Helpdesk.RestModels.Resources.Tickets;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;

    public class OriginPresenter : IPresenter<Tallarel.Helpdesk.DomainModel.Origin, Tallarel.Helpdesk.RestModels.Resources.Origin> {
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public OriginPresenter(IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter, IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment> ticketAssignmentPresenter, ITranslationServiceProvider translationServiceProvider) {
            _userPresenter = userPresenter;
        }

        /// <summary>
        /// No repository lookups happen here; unlike OriginSnapshotPresenter, the result is built
        /// only from the origin object passed in, through ToRest.
        /// </summary>
        public Tallarel.Helpdesk.RestModels.Resources.Origin Present(Tallarel.Helpdesk.DomainModel.Origin presentable) {
            return presentable.ToRest();
        }
    }
}
