/*
 * Presents a priority-changed condition in REST form. The base presenter builds the object, this
 * class sets the operator, and the domain priority argument is converted by an injected priority
 * presenter. Any condition without a priority ends with a null argument.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    public class PriorityChangedConditionRest : ConditionWithArgument<FullChangedWithDefaultAndComparisionOperator, Helpdesk.RestModels.Resources.Priorities.Priority>
    {
    }

    [Component]
    public class TicketPriorityChangedConditionPresenter : ATicketConditionPresenter<PriorityChangedCondition, PriorityChangedConditionRest>
    {
        /// <summary>
        /// Comes from the constructor and is used only to convert the argument. Present assumes it
        /// is not null.
        /// </summary>
        private readonly IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;

        public TicketPriorityChangedConditionPresenter(IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter)
        {
            this._priorityPresenter = priorityPresenter;
        }

        public override PriorityChangedConditionRest Present(PriorityChangedCondition condition)
        {
            PriorityChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The null check keeps the priority presenter from ever being handed null. A missing
            // priority becomes a null Argument instead of a call into that presenter.
            restCondition.Argument = condition.Argument != null ? this._priorityPresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
