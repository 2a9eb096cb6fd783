/*
 * Builds predicates that select automations by id, active flag, trigger, quantifier or action
 * type. Each filter class wraps one expression tree. TicketAutomationSpecification turns whichever
 * of its criteria are set into these filters. The predicates stay expression trees rather than
 * compiled delegates, so callers can inspect or translate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Automations.Filters
{
    /// <summary>
    /// Returns the predicate it was given unchanged, for criteria the dedicated filters below do
    /// not cover.
    /// </summary>
    public class AutomationCustomFilter : IFilter<Automation>
    {
        private readonly Expression<Func<Automation, bool>> _filter;

        public AutomationCustomFilter(Expression<Func<Automation, bool>> filter)
        {
            _filter = filter;
        }

        public Expression<Func<Automation, bool>> Filter
        {
            get { return _filter; }
        }
    }

    public class IdFilter : IFilter<Automation>
    {
        private readonly Guid[] _ids;

        public IdFilter(Guid[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<Automation, bool>> Filter
        {
            // An empty id array matches no automation. The specification never passes null here,
            // because it skips this filter when Id is null.
            get { return a => _ids.Contains(a.Id); }
        }
    }

    public class IsActiveFilter : IFilter<Automation>
    {
        private readonly IEnumerable<bool> _isActive;

        public IsActiveFilter(IEnumerable<bool> isActive)
        {
            // Distinct drops repeated values, so {true, true} acts like {true}, while {true,
            // false} matches every automation.
            _isActive = isActive.Distinct();
        }

        /// <summary>
        /// Called with no argument, it matches only active automations.
        /// </summary>
        public IsActiveFilter(bool isSActive = true)
        {
            _isActive = new bool[] { isSActive };
        }

        public Expression<Func<Automation, bool>> Filter
        {
            get { return aut => _isActive.Contains(aut.IsActive); }
        }
    }

    public class QuantifierFilter : IFilter<Automation>
    {
        private readonly Quantifier _quantifier;

        public QuantifierFilter(Quantifier quantifier)
        {
            _quantifier = quantifier;
        }

        public Expression<Func<Automation, bool>> Filter
        {
            // Both sides are cast to int, so the comparison uses the enums' underlying numeric
            // values.
            get { return automation => (int)automation.Quantifier == (int)_quantifier; }
        }
    }

    public class TicketActionFilter : IFilter<Automation>
    {
        private readonly TicketActionType[] _actionTypes;

        public TicketActionFilter(TicketActionType[] actionTypes)
        {
            _actionTypes = actionTypes;
        }

        public Expression<Func<Automation, bool>> Filter
        {
            get
            {
                // Matches when at least one action has a listed type. An automation with no
                // actions never matches, and an empty type array matches nothing.
                return automation => automation.Actions.Any(action => _actionTypes.Contains(action.Type));
            }
        }
    }

    public class TicketAutomationSpecification : ISpecification<Automation>
    {
        public TicketActionType[] ActionTypes { get; set; }

        public AutomationTrigger[] AutomationTrigger { get; set; }

        public Guid[] Id { get; set; }

        public IEnumerable<bool> IsActive { get; set; }

        public Quantifier? Quantifier { get; set; }

        /// <summary>
        /// Yields one filter for each criterion that is set, produced lazily as the sequence is
        /// enumerated, and yields nothing when no criterion is set. Id and ActionTypes are skipped
        /// only when null, so an empty array still yields a filter that matches nothing. IsActive
        /// and AutomationTrigger are skipped when null or empty.
        /// </summary>
        public IEnumerable<IFilter<Automation>> AsEnumerableFilters()
        {
            if (Id != null)
                yield return
                    new IdFilter(Id);

            if (IsActive != null && IsActive.Any())
                yield return new IsActiveFilter(IsActive);

            if (AutomationTrigger != null && AutomationTrigger.Any())
                yield return new AutomationTriggerFilter(AutomationTrigger);

            if (Quantifier != null)
                yield return
                    new QuantifierFilter(Quantifier.Value);

            if (ActionTypes != null)
                yield return new TicketActionFilter(ActionTypes);
        }
    }

    public class AutomationTriggerFilter : IFilter<Automation>
    {
        private readonly AutomationTrigger[] _automationTrigger;

        public AutomationTriggerFilter(AutomationTrigger[] automationTrigger)
        {
            _automationTrigger = automationTrigger;
        }

        public Expression<Func<Automation, bool>> Filter
        {
            // Matches automations whose trigger equals one of the listed values; an empty array
            // matches none.
            get { return a => _automationTrigger.Contains(a.AutomationTrigger); }
        }
    }
}
