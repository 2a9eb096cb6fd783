/*
 * Decides whether a user sees a ticket with a given category and requester, using the user's own
 * ticket visibility settings or, failing those, the default settings. A mode of All grants access
 * and Basic denies it outright. Any other mode tests one category condition and one
 * requester-group condition, then joins the two results with the settings' quantifier. The work is
 * synchronous, and the boolean is wrapped in a BaseResult inside an already completed task.
 */
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using System.Threading.Tasks;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using System;
using System.Linq;

namespace Tallarel.HelpDesk.CQHandle.Query.TicketVisibilitySettings
{
    using Query = Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings.DoUserSeeTicketsWithConditionsQuery;

    public class DoUserSeeTicketsWithConditionsQueryHandler : IQueryHandler<Query, BaseResult>
    {
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IDefaultTicketVisibilitySettingsRepository _defaultTicketVisibilitySettingsRepository;

        public DoUserSeeTicketsWithConditionsQueryHandler(ILocalUserRepository localUserRepository, IDefaultTicketVisibilitySettingsRepository defaultTicketVisibilitySettingsRepository)
        {
            _localUserRepository = localUserRepository;
            _defaultTicketVisibilitySettingsRepository = defaultTicketVisibilitySettingsRepository;
        }

        public Task<BaseResult> HandleQuery(Query query)
        {
            // Handle runs on the calling thread before the task is created, so an exception from
            // Handle is thrown directly to the caller rather than carried inside the returned
            // task.
            return Task.FromResult(new BaseResult { Result = Handle(query) });
        }

        private bool Handle(Query query)
        {
            // A user without their own settings, or an unknown user, falls back to the default
            // settings; if those are also missing, the mode below becomes Basic.
            var settings = _localUserRepository.Get(query.UserId)?.TicketVisibilitySettings ??
                           _defaultTicketVisibilitySettingsRepository.GetDefaultSettings();

            // Null settings always end up as Basic here, so whenever the default branch below
            // runs, settings is not null.
            var mode = settings?.Mode ?? TicketVisibilityMode.Basic;

            // Any mode other than All or Basic is judged by the conditions, and
            // only the first condition of each type counts.
            switch (mode)
            {
                case TicketVisibilityMode.All:
                    return true;
                case TicketVisibilityMode.Basic:
                    return false;
                default:
                    var categoryId = query.CategoryId;
                    var requesterId = query.RequesterId;
                    var categoryCondition = settings.Conditions.OfType<TicketCategoryVisibilityCondition>().FirstOrDefault();
                    var requesterGroupCondition = settings.Conditions.OfType<TicketRequesterGroupVisibilityCondition>()
                        .FirstOrDefault();

                    // A missing category condition counts as met; under the Or quantifier that
                    // alone makes the result true.
                    var categoryHandle = true;
                    if (categoryCondition != null)
                    {
                        switch (categoryCondition.Operator)
                        {
                            case Operator.Contains:
                                // Example: category 7 with condition categories {3, 7} gives true
                                // under Contains, and the NotContains branch below gives false for
                                // the same input.
                                categoryHandle = categoryCondition.Categories.Any(c => c.Id == categoryId);
                                break;
                            case Operator.NotContains:
                                // NotContains with an empty category list always passes, since All on
                                // an empty sequence is true.
                                categoryHandle = categoryCondition.Categories.All(c => c.Id != categoryId);
                                break;
                            default:
                                // Operators other than Contains and NotContains are rejected with
                                // an exception instead of being treated as met or unmet.
                                throw new ArgumentOutOfRangeException();
                        }
                    }

                    // As with the category, a missing group condition leaves this true.
                    var requesterHandle = true;
                    if (requesterId != null)
                    {
                        // The requester's memberships are matched by UserGroupId against the Id of
                        // each group in the condition.
                        var requesterGroup = _localUserRepository.Get(requesterId.Value).AllGroups;
                        if (requesterGroupCondition != null)
                        {
                            switch (requesterGroupCondition.Operator)
                            {
                                case Operator.Contains:
                                    // Contains means the requester shares at least one group with the
                                    // condition; NotContains means they share none.
                                    requesterHandle = requesterGroup.Select(c => c.UserGroupId)
                                        .Intersect(requesterGroupCondition.Groups
                                            .Select(c => c.Id)).Any();
                                    break;
                                case Operator.NotContains:
                                    // Example: requester groups {2, 5} and condition groups {5, 9}
                                    // intersect on 5, so Contains gives true and NotContains gives
                                    // false.
                                    requesterHandle = !requesterGroup.Select(c => c.UserGroupId)
                                        .Intersect(requesterGroupCondition.Groups
                                            .Select(c => c.Id)).Any();
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    }
                    else
                    {
                        // With no requester, a Contains group condition cannot be met, while a
                        // NotContains condition is treated as met.
                        if (requesterGroupCondition != null &&
                            requesterGroupCondition.Operator == Operator.Contains)
                        {
                            requesterHandle = false;
                        }
                    }

                    // Example: a category that passes and a requester that fails gives false under
                    // And and true under Or.
                    switch (settings.Quantifier)
                    {
                        case ConditionOperator.And:
                            return categoryHandle && requesterHandle;
                        case ConditionOperator.Or:
                            return categoryHandle || requesterHandle;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
            }
        }
    }
}
