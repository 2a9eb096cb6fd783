/*
 * Maintains the custom ticket views through which a replacement user sees tickets assigned to the
 * users they stand in for. One method builds an assignee condition from the ongoing absences a
 * user covers. The other takes an absence snapshot and removes the absent user from the assignee
 * lists in the affected views, deleting any view whose list becomes empty.
 */
using System.Linq;

using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

using IUserService = Tallarel.Helpdesk.Users.IUserService;

namespace Tallarel.Helpdesk.AbsencePlanner
{
	public class AbsenceViewService : IAbsenceViewService
	{
		private readonly IOngoingAbsenceService _ongoingAbsenceService;
		private readonly IUserService _userService;
		private readonly IViewRepository _viewRepository;

		public AbsenceViewService(IOngoingAbsenceService ongoingAbsenceService, IUserService userService, IViewRepository viewRepository)
		{
			_ongoingAbsenceService = ongoingAbsenceService;
			_userService = userService;
			_viewRepository = viewRepository;
		}

		public ViewCondition GetAbsenceChainViewForUser(User user)
        {
			var absentUsers = _ongoingAbsenceService.GetAbsentUsersReplacedByUser(user);
            // Users are fetched with deleted ones included, so a deleted absent user still appears
            // in the condition.
            return new TicketAssigneeViewCondition
            {
                Argument = absentUsers.Select(a => _userService.GetWithDeleted(a.AbsentUserId)).ToList(),
                Operator = AssigneeOperator.Is
            };
        }

		public void RemoveAbsenceView(AbsenceSnapshot absence)
        {
			var replacementUserId = absence.ReplacementUserId;
			// Three passes follow. First the direct replacement's view. Then each user further
			// along the chain returned for the replacement user. Finally, the users the absent
			// user was itself replacing are removed from the direct replacement's view.
			RemoveAbsenceView(replacementUserId, absence.AbsentUserId);

			var absentUser = _userService.GetWithDeleted(absence.ReplacementUserId);
            var onGoingAbsences = _ongoingAbsenceService.GetAbsentUserRepalacemntChain(absentUser);

            foreach (var onGoingAbsence in onGoingAbsences)
			{
				RemoveAbsenceView(onGoingAbsence.ReplacementUser.Id, absence.AbsentUserId);
			}

			var newReplacementUser = _userService.GetWithDeleted(absence.AbsentUserId);
			var absenceReplacedNewReplacementUserIds = _ongoingAbsenceService.GetAbsentUsersReplacedByUser(newReplacementUser).Select(oa => oa.AbsentUserId);
			foreach (var absenceReplacedNewReplacementUserId in absenceReplacedNewReplacementUserIds)
			{
				RemoveAbsenceView(replacementUserId, absenceReplacedNewReplacementUserId);
			}
		}

		/// <summary>
		/// Returns the first custom view of the user whose first condition has the assignee subject
		/// and whose TicketAssigneeViewCondition uses Is and lists the absent user, or null if
		/// there is none. Single throws unless a view holds exactly one such condition.
		/// </summary>
		private View GetReplacementUserView(int replacementUserId, int absentUserId)
        {
            return _viewRepository
                .GetUserCustomViews(replacementUserId)
                .Where(v => v.ViewType == ViewType.Custom)
                .Where(v => v.Conditions.First().Subject == Subject.Assignee)
                .Select(absenceView => new {absenceView, viewCondition = absenceView.Conditions.OfType<TicketAssigneeViewCondition>().Single()})
				.Where(a => a.viewCondition.Operator == AssigneeOperator.Is && a.viewCondition.Argument.Any(u => u.Id == absentUserId))
                .Select(a => a.absenceView).FirstOrDefault();
        }

        private void RemoveAbsenceView(int replacementUserId, int absentUserId)
        {
            var view = GetReplacementUserView(replacementUserId, absentUserId);

            // If the user has no matching view, the user returned by GetReplacementUser is tried
            // once. The id is reassigned so that any view deletion targets that user.
            if(view == null)
            {
	            replacementUserId = _userService.GetReplacementUser(replacementUserId).Id;
				
				view = GetReplacementUserView(replacementUserId, absentUserId);

				if (view == null)
				{
					return;
				}
            }

			// The view must hold exactly one condition; Single throws otherwise.
			var viewCondition = (TicketAssigneeViewCondition)view.Conditions.Single();
            var absentUser = _userService.GetWithDeleted(absentUserId);

            viewCondition.Argument.Remove(absentUser);

            // The view is deleted only once no assignee remains.
            if (!viewCondition.Argument.Any())
            {
                _viewRepository.RemoveAbsentUserTicketsView(replacementUserId, view.Id);
            }
        }
	}
}
