/*
 * Shared by both visibility settings converters, ConvertCondition maps one REST condition to a
 * typed conditions updater. Group conditions become int-keyed updaters tagged with
 * TicketRequesterGroupVisibilityCondition, and category conditions become Guid-keyed updaters
 * tagged with TicketCategoryVisibilityCondition. Each branch requires a non-empty argument list
 * and an operator string that parses as an Operator value. Any other condition type is rejected
 * with an exception.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.RestModels.TicketVisibility;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Users
{
    internal abstract class TicketVisibilitySettingsUpdateConverterBase
    {
        /// <summary>
        /// The type checks run group first, then category, and is matches subclasses, so a type
        /// derived from either takes that branch.
        /// </summary>
        protected TicketVisibilityConditionsBaseUpdater ConvertCondition(BaseCondition condition)
        {
            if (condition is GroupCondition)
            {
                var groupCondition = (GroupCondition) condition;

                Require.NotEmpty<int, ArgumentException<TicketVisibilitySettingsUpdate>>(groupCondition.Arguments,
                    () => new ArgumentException<TicketVisibilitySettingsUpdate>(
                        "Groups list can't be empty"));

                Operator groupOperator;

                // Enum.TryParse without ignoreCase is case-sensitive and also accepts numeric
                // strings; a null operator string fails the check.
                Require.IsTrue<ArgumentException<TicketVisibilitySettingsUpdate>>(
                    Enum.TryParse(groupCondition.Operator, out groupOperator),
                    () => new ArgumentException<TicketVisibilitySettingsUpdate>(
                        "Group condition operator is invalid"));

                // ConditionType records which domain condition class the ids apply to, here
                // requester groups keyed by int.
                return new TicketVisibilityConditionsUpdater<int>
                {
                    ConditionType = typeof(TicketRequesterGroupVisibilityCondition),
                    Ids = groupCondition.Arguments,
                    Operator = groupOperator
                };
            }

            if (condition is CategoryCondition)
            {
                var categoryCondition = (CategoryCondition) condition;

                Require.NotEmpty<Guid, ArgumentException<TicketVisibilitySettingsUpdate>>(categoryCondition.Arguments,
                    () => new ArgumentException<TicketVisibilitySettingsUpdate>(
                        "Categories list can't be empty"));

                Operator categoryOperator;

                // Same operator rule as the group branch: a case-sensitive name or a numeric
                // string parses.
                Require.IsTrue<ArgumentException<TicketVisibilitySettingsUpdate>>(
                    Enum.TryParse(categoryCondition.Operator, out categoryOperator),
                    () => new ArgumentException<TicketVisibilitySettingsUpdate>(
                        "Category condition operator is invalid"));

                // Category ids are Guids, so this branch builds the Guid-typed updater tagged with
                // TicketCategoryVisibilityCondition.
                return new TicketVisibilityConditionsUpdater<Guid>
                {
                    ConditionType = typeof(TicketCategoryVisibilityCondition),
                    Ids = categoryCondition.Arguments,
                    Operator = categoryOperator
                };
            }

            // A null condition also ends here, because is returns false for null.
            throw new Tallarel.nVision.Web.Exceptions.NotSupportedException("Condition type not supported!");
        }
    }
}
