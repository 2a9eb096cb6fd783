/*
 * Presents a plain requester condition in REST form, with a FullOperatorIs operator and a user
 * argument. An injected user presenter converts the argument after the base presenter builds the
 * object.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;

    public class RequesterConditionRest : ConditionWithArgument<
            FullOperatorIs,
            User>
    {
    }

    [Component]
    public class TicketRequesterConditionPresenter : ATicketConditionPresenter<
            RequesterCondition,
            RequesterConditionRest>
    {
        /// <summary>
        /// The user presenter is supplied through the constructor. It is the same dependency the
        /// requester-changed presenter uses to turn a domain user into its REST form.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;

        public TicketRequesterConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter)
        {
            this._userPresenter = userPresenter;
        }

        public override RequesterConditionRest Present(RequesterCondition condition)
        {
            RequesterConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The user is converted only if present. Otherwise the REST argument is null and the
            // user presenter is not called.
            restCondition.Argument = condition.Argument != null ? this._userPresenter.Present(condition.Argument) : null;

            return restCondition;
        }
    }
}
