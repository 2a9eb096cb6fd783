/*
 * Sends the user-activated email when a UserActivatedNotificationRequired event arrives. The user
 * is loaded by the event's id and turned into the template's data. The template produces the
 * message, which is sent, and then the unit of work is saved.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.UnitOfWork;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class SendEmailOnUserActivated : IHandle<UserActivatedNotificationRequired>
    {
        private readonly UserActivatedByAdminNotificationTemplate _template;
        private readonly IUserService _userService;
        private readonly IEmailSender _mailSender;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailOnUserActivated(
            UserActivatedByAdminNotificationTemplate template, 
            IUserService userService,
            IEmailSender mailSender,
            IUnitOfWork unitOfWork)
        {
            _template = template;
            _userService = userService;
            _mailSender = mailSender;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserActivatedNotificationRequired domainEvent)
        {
            SendNotificationEmail(domainEvent.UserId);
        }

        private void SendNotificationEmail(int userId)
        {
            var user = _userService.Get(userId);
            
            // The User is cast straight to the template's data type, so the loaded user is the
            // template's only input.
            var message = _template.Produce((UserActivatedByAdminNotificationTemplate.TemplateData)user);
            _mailSender.Send(message);

            // Called after Send returns; if sending throws, nothing is saved.
            _unitOfWork.SaveChanges();
        }
    }
}
