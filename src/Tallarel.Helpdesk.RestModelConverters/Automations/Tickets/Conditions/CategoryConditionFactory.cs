/*
 * Builds a category condition for an automation by loading the category named by an optional Guid
 * argument. It parses the operator into the enum that suits the trigger. The update trigger yields
 * a "changed" condition with a wider operator set.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    class CategoryConditionFactory : ISingleConditionFactory<string>
    {
        private readonly ICategoryRepository _categoryRepository;

        public CategoryConditionFactory(ICategoryRepository categoryRepository)
        {
            _categoryRepository = categoryRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // An empty or null argument means no category. Otherwise new Guid throws
            // FormatException on malformed text, and the repository is queried by that id.
            DomainModel.Category category =
                !string.IsNullOrEmpty(argument)
                    ? _categoryRepository.Get(new Guid(argument))
                    : null;

            switch (trigger)
            {
                case AutomationTrigger.OnSchedule:
                case AutomationTrigger.AfterCreation:
                    // Schedule and creation share DefaultOperatorIs, and parsing ignores case.
                    return new CategoryCondition((DefaultOperatorIs)Enum.Parse(typeof(DefaultOperatorIs), @operator, true),
                                                 category);
                case AutomationTrigger.AfterUpdate:
                    // Operator names that exist only in FullChangedWithDefaultOperator are
                    // accepted here but make Enum.Parse throw for the other two triggers.
                    return new CategoryChangedCondition((FullChangedWithDefaultOperator)Enum.Parse(typeof(FullChangedWithDefaultOperator), @operator, true),
                                           category);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
