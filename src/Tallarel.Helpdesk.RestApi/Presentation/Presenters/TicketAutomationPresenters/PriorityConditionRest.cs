/*
 * Presents a plain priority condition in REST form, pairing a comparison operator with a priority.
 * The priority is converted by the injected priority presenter after the base presenter builds the
 * object.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    public class PriorityConditionRest : ConditionWithArgument<ComparisionOperator, Helpdesk.RestModels.Resources.Priorities.Priority>
    {
    }

    [Component]
    public class TicketPriorityConditionPresenter : ATicketConditionPresenter<PriorityCondition, PriorityConditionRest>
    {
        /// <summary>
        /// The priority presenter is supplied through the constructor and used only for the
        /// argument. It is the same dependency that the priority-changed presenter uses.
        /// </summary>
        private readonly IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> _priorityPresenter;

        public TicketPriorityConditionPresenter(IPresenter<Priority, Helpdesk.RestModels.Resources.Priorities.Priority> priorityPresenter)
        {
            this._priorityPresenter = priorityPresenter;
        }

        public override PriorityConditionRest Present(PriorityCondition condition)
        {
            PriorityConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // Only a non-null domain priority is converted. Otherwise the REST argument is left
            // null, so the priority presenter never sees null input.
            restCondition.Argument = condition.Argument != null ? this._priorityPresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
