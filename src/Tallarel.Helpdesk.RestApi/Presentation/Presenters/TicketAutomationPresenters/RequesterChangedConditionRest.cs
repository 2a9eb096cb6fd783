/*
 * Presents a requester-changed condition in REST form. The base presenter builds the object, this
 * class copies the operator, and the domain user argument is converted through an injected user
 * presenter into the REST User.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;

    public class RequesterChangedConditionRest : ConditionWithArgument<FullChangedWithSetOperator, User>
    {
    }

    [Component]
    public class TicketRequesterChangedConditionPresenter : ATicketConditionPresenter<
            RequesterChangedCondition,
            RequesterChangedConditionRest>
    {
        /// <summary>
        /// This maps the domain Users.User to the REST User. The full domain name is needed because
        /// both types are called User.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;

        public TicketRequesterChangedConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter)
        {
            this._userPresenter = userPresenter;
        }

        public override RequesterChangedConditionRest Present(RequesterChangedCondition condition)
        {
            RequesterChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The null check means the user presenter only ever sees a real user. A condition with
            // no requester keeps a null Argument.
            restCondition.Argument = condition.Argument != null ? this._userPresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
