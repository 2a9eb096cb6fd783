/*
 * Rebuilds a REST origin from a stored snapshot by loading the referenced user and ticket
 * assignment again and presenting them. The lookups use the with-deleted user and
 * ticket-assignment repositories. Each reference is resolved only when the snapshot has one;
 * otherwise the matching field of the result is null. The automation run id is copied as text.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters {
    using Tallarel.Core.Domain.Interface.Utils;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketAssignments;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.RestModels.Resources;
    using Tallarel.Helpdesk.RestModels.Resources.Tickets;
    using Tallarel.Helpdesk.TicketAssignments;
    using Tallarel.HelpDesk.Domain.Interface.Users;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System;

    public class OriginSnapshotPresenter : IPresenter<OriginSnapshot, Origin> {
        private readonly ILocalUserRepository _localUserRepository;

        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment> _ticketAssignmentPresenter;

        private readonly ITicketAssignmentRepositoryWithDeleted _ticketAssignmentRepository;

        private readonly ITranslationServiceProvider _translationServiceProvider;

        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public OriginSnapshotPresenter(IPresenter<Tallarel.Helpdesk.DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter, IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment> ticketAssignmentPresenter, ILocalUserRepository localUserRepository, ITicketAssignmentRepositoryWithDeleted ticketAssignmentRepository, ITranslationServiceProvider translationServiceProvider) {
            _userPresenter = userPresenter;
            _ticketAssignmentPresenter = ticketAssignmentPresenter;
            _localUserRepository = localUserRepository;
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _translationServiceProvider = translationServiceProvider;
        }

        public Origin Present(OriginSnapshot presentable) {
            // The presented assignment is cast to SimpleTicketAssignment, so if the injected
            // presenter returns an object that is not a SimpleTicketAssignment, the cast throws
            // InvalidCastException.
            SimpleTicketAssignment ticketAssignment = presentable.TicketAssignmentId.HasValue ? (SimpleTicketAssignment)_ticketAssignmentPresenter.Present(_ticketAssignmentRepository.Get(presentable.TicketAssignmentId.Value)) : null;
            return new Origin {
                OriginType = presentable.Type,
                AutomationRunId = presentable.AutomationRunId.ToString(),
                TicketAssignment = ticketAssignment,
                User = presentable.User != null ? _userPresenter.Present(_localUserRepository.GetWithDeleted(presentable.User.Id)) : null
            };
        }
    }
}
