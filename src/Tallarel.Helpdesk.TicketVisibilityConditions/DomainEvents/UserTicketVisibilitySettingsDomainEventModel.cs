/*
 * Flattens a TicketVisibilitySettings into a plain snapshot for change events: the mode, the
 * quantifier, and at most one category condition and one requester-group condition, each reduced
 * to an operator and an id list. Only the first condition of each kind is copied, and later ones
 * of the same kind are dropped. A kind with no condition leaves its property null.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents
{
    public class UserTicketVisibilitySettingsDomainEventModel
    {
        public UserTicketVisibilitySettingsDomainEventModel(TicketVisibilitySettings userTicketVisibilitySettings)
        {
            VisibilityMode = userTicketVisibilitySettings.Mode;
            ConditionsOperator = userTicketVisibilitySettings.Quantifier;
            // A null CategoriesCondition means the settings had no category condition, whereas a
            // condition with no categories gives a non-null model with an empty Ids list. For
            // example, conditions [category A, category B] keep only A's ids.
            if (userTicketVisibilitySettings.Conditions.OfType<TicketCategoryVisibilityCondition >().Any())
            {
                var condition = userTicketVisibilitySettings.Conditions.OfType<TicketCategoryVisibilityCondition>().First();
                CategoriesCondition = new UserTicketVisibilityConditionDomainEventModel<System.Guid>()
                {
                    Operator = condition.Operator,
                    Ids = condition.Categories.Select(c => c.Id).ToList()
                };
            }
            if (userTicketVisibilitySettings.Conditions.OfType<TicketRequesterGroupVisibilityCondition>().Any())
            {
                var condition = userTicketVisibilitySettings.Conditions.OfType<TicketRequesterGroupVisibilityCondition >().First();
                GroupsCondition = new UserTicketVisibilityConditionDomainEventModel<int>()
                {
                    Operator = condition.Operator,
                    Ids = condition.Groups.Select(c => c.Id).ToList()
                };
            }
        }

        /// <summary>
        /// Leaves every property at its default, with both condition models null and the enums at
        /// default values, for subclasses to fill through the setters.
        /// </summary>
        protected UserTicketVisibilitySettingsDomainEventModel()
        {

        }

        public UserTicketVisibilityConditionDomainEventModel<System.Guid> CategoriesCondition { get; set; }
        public ConditionOperator ConditionsOperator { get; set; }
        public UserTicketVisibilityConditionDomainEventModel<int> GroupsCondition { get; set; }
        public TicketVisibilityMode VisibilityMode { get; set; }
    }
}
