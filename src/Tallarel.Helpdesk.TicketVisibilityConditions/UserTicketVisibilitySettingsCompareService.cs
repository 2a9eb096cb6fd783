using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public class UserTicketVisibilitySettingsCompareService : IUserTicketVisibilitySettingsCompareService {
		private readonly IUserService _userService;
		private readonly IDefaultTicketVisibilitySettingsRepository _defaultTicketVisibilitySettingsRepository;

		public UserTicketVisibilitySettingsCompareService(IUserService userService, IDefaultTicketVisibilitySettingsRepository defaultTicketVisibilitySettingsRepository) {
			_userService = userService;
			_defaultTicketVisibilitySettingsRepository = defaultTicketVisibilitySettingsRepository;
		}

		/// <summary>
		/// True when user1's visibility is covered by user2's, i.e. user2 sees at least what user1
		/// sees; both must be admin or agent, and deleted users still count.
		/// </summary>
		public bool AreEqualOrHigher(int user1Id, int user2Id) {
			var user1 = _userService.GetWithDeleted(user1Id);
			var user2 = _userService.GetWithDeleted(user2Id);

			Require.IsTrue<ArgumentException<User>>(user1.UserRoleHd == UserRoleHd.Admin || (user1.UserRoleHd == UserRoleHd.Agent), () => new ArgumentException<User>("User 1 roleHd must be at least Agent", ExceptionType.Undefined));
			Require.IsTrue<ArgumentException<User>>(user2.UserRoleHd == UserRoleHd.Admin || (user2.UserRoleHd == UserRoleHd.Agent), () => new ArgumentException<User>("User 2 roleHd must be at least Agent", ExceptionType.Undefined));

			// Users without their own settings are compared against an unsaved copy of the
			// defaults.
			var ticketVisibilitySettings1 = user1.TicketVisibilitySettings ??
			                                _defaultTicketVisibilitySettingsRepository.GetDefaultUserTicketVisibilitySettings(user1);

			var ticketVisibilitySettings2 = user2.TicketVisibilitySettings ??
			                                _defaultTicketVisibilitySettingsRepository.GetDefaultUserTicketVisibilitySettings(user2);

			if (user2.UserRoleHd == UserRoleHd.Admin || (user2.UserRoleHd == UserRoleHd.Agent && ticketVisibilitySettings2.Mode == TicketVisibilityMode.All)) {
				return true;
			}

			//both agents
			if (user1.UserRoleHd == UserRoleHd.Agent) {
				//Agent2 (the one the request is being made for) must be at least in EvaluateConditions Mode
				if (ticketVisibilitySettings2.Mode == TicketVisibilityMode.Basic || ticketVisibilitySettings1.Mode == TicketVisibilityMode.Basic) {
					return false;
				}

				//both agents here
				if (ticketVisibilitySettings1.Mode == TicketVisibilityMode.All) {
					return false;
				}

				// if ticket visibility mode equals to conditions - check if Agent1 settings contain conditions which were not present in agent2 settings
				var user1CategoryCondition = ticketVisibilitySettings1.Conditions.OfType<TicketCategoryVisibilityCondition>().FirstOrDefault();
				var user2CategoryCondition = ticketVisibilitySettings2.Conditions.OfType<TicketCategoryVisibilityCondition>().FirstOrDefault();
				// A condition on user2's side but missing on user1's means user1 is unrestricted
				// there, so user2 cannot cover it.
				if (user1CategoryCondition == null && user2CategoryCondition != null) {
					return false;
				}
				if (user1CategoryCondition != null && user2CategoryCondition != null) {
					if (user1CategoryCondition.Operator != user2CategoryCondition.Operator) {
						return false;
					}
					// Contains: user1 categories {1,2} are covered by user2 {1,2,3}; for the
					// excluding operator the direction flips, so user2's exclusions must be a
					// subset of user1's.
					if (user1CategoryCondition.Operator == Operator.Contains) {
						//agent1 categories must be subset of agent2 categories or equal
						if (!user1CategoryCondition.Categories.Select(c => c.Id).All(c1 => user2CategoryCondition.Categories.Select(c => c.Id).Contains(c1)))
							return false;
					} else {
						//agent2 categories must be subset of agent1 categories or equal
						if (!user2CategoryCondition.Categories.Select(c => c.Id).All(c1 => user1CategoryCondition.Categories.Select(c => c.Id).Contains(c1)))
							return false;
					}
				}

				var user1RequesterGroupCondition = ticketVisibilitySettings1.Conditions.OfType<TicketRequesterGroupVisibilityCondition>().FirstOrDefault();
				var user2RequesterGroupCondition = ticketVisibilitySettings2.Conditions.OfType<TicketRequesterGroupVisibilityCondition>().FirstOrDefault();
				if (user1RequesterGroupCondition == null && user2RequesterGroupCondition != null) {
					return false;
				}
				if (user1RequesterGroupCondition != null && user2RequesterGroupCondition != null) {
					if (user1RequesterGroupCondition.Operator != user2RequesterGroupCondition.Operator) {
						return false;
					}
					if (user1RequesterGroupCondition.Operator == Operator.Contains) {
						//agent1 groups must be subset of agent2 groups or equal
						if (!user1RequesterGroupCondition.Groups.Select(c => c.Id).All(c1 => user2RequesterGroupCondition.Groups.Select(c => c.Id).Contains(c1)))
							return false;
					} else {
						//agent2 groups must be subset of agent1 groups or equal
						if (!user2RequesterGroupCondition.Groups.Select(c => c.Id).All(c1 => user1RequesterGroupCondition.Groups.Select(c => c.Id).Contains(c1)))
							return false;
					}
				}

				// When only some conditions exist, the subset checks above decide, except that an Or
				// over both of user1's conditions is not covered by a single condition on user2's side;
				// the quantifier only matters when both sides have both conditions.
				if ((user1CategoryCondition != null) && (user1RequesterGroupCondition != null) && ticketVisibilitySettings1.Quantifier == ConditionOperator.Or
				    && ((user2CategoryCondition == null) != (user2RequesterGroupCondition == null))) {
					return false;
				}
				if ((user1CategoryCondition != null) && (user1RequesterGroupCondition != null) && (user2CategoryCondition != null) && (user2RequesterGroupCondition != null)) {
					// In other cases conditions must be subset, or equal, handled in the previous steps
					if (ticketVisibilitySettings1.Quantifier == ConditionOperator.And) {
						return true;
					}
					if (ticketVisibilitySettings1.Quantifier == ConditionOperator.Or) {
						// An Or on user1's side is wider than an And, so only an Or on user2's
						// side covers it.
						return ticketVisibilitySettings2.Quantifier == ConditionOperator.Or;
					}
				}
				return true;
			}

			return false;
		}
	}
}
