/*
 * Presents a send-email action by folding its recipient flags and lists into one EmailDataModel
 * argument. Each kind of recipient that is set becomes one entry in Receivers, in a fixed order:
 * requester, assignee, addresses, then users. User ids are resolved through the user service with
 * GetWithDeleted and then presented as REST users, while the subject and content are copied
 * unchanged.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Collections.Generic;
using System.Linq;
using User = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SendTicketEmailNotificationActionPresenter : ATicketActionPresenter<SendTicketEmailNotificationAction, Action<EmailDataModel>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;
        private readonly IUserService _userService;

        public SendTicketEmailNotificationActionPresenter(IUserService userService, IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter)
        {
            _userService = userService;
            _userPresenter = userPresenter;
        }

        public override Action<EmailDataModel> Present(SendTicketEmailNotificationAction action)
        {
            var rest = base.Present(action);
            // Only recipients that are set get an entry, so an action with both flags false and
            // empty lists ends with an empty Receivers array.
            var receivers = new List<BaseEmailNotificationArgument>();
            if (action.ToRequester)
            {
                receivers.Add(new ToRequesterEmailNotificationArgument());
            }

            if (action.ToAssignee)
            {
                receivers.Add(new ToAssigneeEmailNotificationArgument());
            }

            // Any is called directly on Addresses and UserIds, so both must be non-null; an empty
            // list adds no entry.
            if (action.Addresses.Any())
            {
                receivers.Add(
                    new ToAddressesEmailNotificationArgument
                    {
                        Value = action.Addresses
                    });
            }

            if (action.UserIds.Any())
            {
                // Ids are looked up one at a time and each result is presented; the resulting
                // array keeps the order of UserIds.
                receivers.Add(
                    new ToUsersEmailNotificationArgument<Tallarel.HelpDesk.Domain.Model.Users.Rest.User>
                    {
                        Value = action.UserIds.Select(id => _userPresenter.Present(_userService.GetWithDeleted(id))).ToArray()
                    });
            }

            // Receivers is turned into an array here, after all four checks have run.
            rest.Argument = new EmailDataModel
                            {
                                Receivers = receivers.ToArray(),
                                Subject = action.EmailSubject,
                                Content = action.Content
                            };
            return rest;
        }
    }
}
