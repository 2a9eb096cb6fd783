/*
 * Builds the predicate that limits which tickets a support user, meaning anyone who is not an end
 * user, may see, driven by that user's visibility settings. Missing settings or mode All let every
 * ticket through, and mode Basic keeps only tickets the user requested, is assigned to, watches or
 * approves. Any other mode ORs that involvement test with the category and requester-group
 * conditions, which the two Build methods create, returning null when absent, and
 * CombineExpressions joins under the settings' quantifier.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TicketModel = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    /// <summary>
    /// Narrows the tickets an agent or admin may see according to that user's ticket visibility
    /// settings; end users are not accepted.
    /// </summary>
    public class TicketVisibilityLimitationFilter : IFilter<TicketModel>
    {
        /// <summary>
        /// The user whose settings and id drive every expression; the constructor guarantees it is
        /// not an end user.
        /// </summary>
        private readonly User _currentUser;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly IUserService _userService;

        public TicketVisibilityLimitationFilter(User currentUser, IUserService userService,
            ILocalUserGroupRepository localUserGroupRepository)
        {
            // End users are rejected here, so Filter can assume a support user's settings apply.
            if (currentUser.UserRoleHd == UserRoleHd.EndUser) throw new ArgumentException();

            _userService = userService;
            _currentUser = currentUser;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public Expression<Func<TicketModel, bool>> Filter
        {
            get
            {
                // No settings or mode All means no limit: every ticket passes.
                if (_currentUser.TicketVisibilitySettings == null ||
                    _currentUser.TicketVisibilitySettings.Mode == TicketVisibilityMode.All) return t => true;

                // The id is copied into a local so the expressions below capture a plain int
                // rather than the user object.
                var currentUserId = _currentUser.Id;

                Expression<Func<TicketModel, bool>> byGeneralCustomerExpression =
                    t => t.Requester.Id == currentUserId || t.Assignee.Id == currentUserId ||
                         t.Watchers.Any(w => w.Id == currentUserId) ||
                         t.Approvers.Any(w => w.User.Id == currentUserId);

                // Mode Basic adds nothing beyond the user's own involvement.
                if (_currentUser.TicketVisibilitySettings.Mode == TicketVisibilityMode.Basic) return byGeneralCustomerExpression;

                var expressionList = new List<Expression<Func<TicketModel, bool>>>();
                
                var byCategoryFilterExpression = BuildByCategoryFilterExpression();
                if (byCategoryFilterExpression != null) expressionList.Add(byCategoryFilterExpression);

                var byGroupFilterExpression = BuildByGroupFilterExpression();
                if (byGroupFilterExpression != null) expressionList.Add(byGroupFilterExpression);

                var combinedExpression = CombineExpressions(expressionList);

                // Example: with a category Contains condition and a group Contains condition under
                // quantifier And, a ticket passes if the user is involved in it, or if its
                // category is listed and its requester is in a listed group. With neither
                // condition the combined part is always false, so only involvement counts.
                return new OrExpressionsAggregator<TicketModel>(byGeneralCustomerExpression, combinedExpression)
                    .Aggregate();
            }
        }

        /// <summary>
        /// Returns null when the settings hold no category condition. The operator comes from the
        /// condition on the in-memory user, while the category ids are re-read through the user
        /// service for the same user id.
        /// </summary>
        private Expression<Func<TicketModel, bool>> BuildByCategoryFilterExpression()
        {
            var filter = _currentUser.TicketVisibilitySettings?.Conditions.OfType<TicketCategoryVisibilityCondition>().FirstOrDefault();

            if (filter == null) return null;

            var currentUserId = _currentUser.Id;
            // Deferred query of the category ids from every category condition of this user; it is
            // not run here but captured inside the returned expression.
            var categories = _userService
                .GetUsers().Where(u => u.Id == currentUserId).Select(c => c.TicketVisibilitySettings).SelectMany(c => c.Conditions)
                .OfType<TicketCategoryVisibilityCondition>()
                .SelectMany(c => c.Categories).Select(c => c.Id);

            switch (filter.Operator)
            {
                case Operator.Contains:
                    // In both branches tickets whose category is marked deleted are excluded; an
                    // operator other than Contains or NotContains throws.
                    return t => categories.Any(c => c == t.Category.Id) & !t.Category.Deleted;
                case Operator.NotContains:
                    return t => !categories.Any(c => c == t.Category.Id) & !t.Category.Deleted;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same shape as the category builder, for requester groups: null when no group condition
        /// exists, otherwise a test on whether the ticket's requester is a member of the listed
        /// groups.
        /// </summary>
        private Expression<Func<TicketModel, bool>> BuildByGroupFilterExpression()
        {
            var filter = _currentUser.TicketVisibilitySettings.Conditions.OfType<TicketRequesterGroupVisibilityCondition>()
                .FirstOrDefault();

            if (filter == null) return null;

            var currentUserId = _currentUser.Id;

            var allGroups = _localUserGroupRepository.GetAll();

            // Group ids from this user's group conditions, kept only when the join finds a group
            // with that id among the repository's groups.
            var usersGroupsId = _userService.GetUsers().Where(u => u.Id == currentUserId).Select(c => c.TicketVisibilitySettings)
                .SelectMany(c => c.Conditions).OfType<TicketRequesterGroupVisibilityCondition>()
                .SelectMany(c => c.Groups).Select(g => g.Id)
                .Join(allGroups, g => g, q => q.Id, (g, q) => g);
            
            // Ids of every user with a membership in one of those groups; a user in two listed
            // groups appears twice, which does not change the Contains result.
            var users = 
                _userService.GetUsers().SelectMany(u => u.AllGroups).Join(usersGroupsId, x => x.UserGroupId, y => y, (x, y) => x)
                    .Select(x => x.UserId);
            
            switch (filter.Operator)
            {
                case Operator.Contains:
                    // Tickets without a requester, or with a deleted requester, never pass
                    // Contains.
                    return t => t.Requester != null && !t.Requester.Deleted && users.Contains(t.Requester.Id);
                case Operator.NotContains:
                    // NotContains lets tickets with no requester through, but still drops those
                    // whose requester is deleted.
                    return t => t.Requester == null || (!t.Requester.Deleted && !users.Contains(t.Requester.Id));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Zero expressions give an always-false predicate, so under the final OR only involvement
        /// counts; one expression is returned as is; two or more are joined with And or Or per the
        /// settings' Quantifier, and any other quantifier value throws.
        /// </summary>
        private Expression<Func<TicketModel, bool>> CombineExpressions(IEnumerable<Expression<Func<TicketModel, bool>>> expressions)
        {

            switch (expressions.Count())
            {
                case 0:
                    return _ => false;
                case 1:
                    return expressions.First();
                default:
                    switch (_currentUser.TicketVisibilitySettings.Quantifier)
                    {
                        case ConditionOperator.And: return new AndExpressionsAggregator<TicketModel>(expressions).Aggregate();
                        case ConditionOperator.Or: return new OrExpressionsAggregator<TicketModel>(expressions).Aggregate();
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
            }
        }
    }
}
