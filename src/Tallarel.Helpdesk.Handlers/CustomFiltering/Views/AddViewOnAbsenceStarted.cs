/*
 * When an absence starts, builds a view of the tickets the replacement user should cover and
 * stores it for that user. If GetReplacementUser returns a different user, that user gets the view
 * as well. The condition depends on whether the replacement is absent too. IAbsenceViewService
 * removes the view again in the absence-ended handler.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Helper;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using System.Collections.Generic;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Views;

public class AddViewOnAbsenceStarted : IHandle<AbsenceStarted>
{
    private readonly IAbsenceViewService _absenceViewService;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserService _userService;
    private readonly IViewRepository _viewRepository;

    public AddViewOnAbsenceStarted(IUserService userService, IViewRepository viewRepository, IUnitOfWork unitOfWork, IAbsenceViewService absenceViewService)
    {
        _userService = userService;
        _viewRepository = viewRepository;
        _unitOfWork = unitOfWork;
        _absenceViewService = absenceViewService;
    }

    public void Handle(AbsenceStarted domainEvent)
    {
        DomainModel.Users.User replacementUser = _userService.GetWithDeleted(domainEvent.Absence.ReplacementUserId);
        User absentUser = _userService.GetWithDeleted(domainEvent.Absence.AbsentUserId);
        ViewCondition viewCondition = GetAbsenceViewConditions(replacementUser, absentUser);

        // For example, if A is absent and covered by B, and GetReplacementUser on B returns C,
        // then B gets the view and C gets a copy of it.
        DomainModel.Users.User lastReplacementUser = replacementUser.GetReplacementUser();

        var viewToAdd = new View(ViewType.AbsentUserTickets, null) { Conditions = new List<ViewCondition> { viewCondition } };
        _viewRepository.AddView(replacementUser.Id, viewToAdd);

        if (replacementUser.Id != lastReplacementUser.Id)
        {
            // A deep clone with a new key is added rather than the same instance, so the two users
            // hold separate views.
            _viewRepository.AddView(lastReplacementUser.Id, viewToAdd.DeepCloneWithNewKey());
        }

        _unitOfWork.SaveChanges();
    }

    private ViewCondition GetAbsenceViewConditions(DomainModel.Users.User replacementUser, User absentUser)
    {
        // When the replacement has an ongoing absence of their own, the service's chain view is
        // used instead of a single-assignee condition on the absent user.
        if (replacementUser.OngoingAbsence != null)
        {
            return _absenceViewService.GetAbsenceChainViewForUser(replacementUser);
        }

        return new TicketAssigneeViewCondition
        {
            Argument = new List<User> { absentUser },
            Operator = AssigneeOperator.Is
        };
    }
}
