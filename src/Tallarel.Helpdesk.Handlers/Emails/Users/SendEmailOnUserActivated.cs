/*
 * Emails a user whose activation needs a notification, including a link to the login page, then
 * saves the unit of work.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Users;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Handlers.Emails.Users;

public class SendEmailOnUserActivated : IHandle<UserActivatedNotificationRequired>
{
    private readonly IHDEmailGenerator<UserActivatedByAdminTemplateData> _emailGenerator;
    private readonly IUnitOfWork _unitOfWork;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUserService _userService;
    private readonly INVisionSettingsService _nvisionSettingsService;

    public SendEmailOnUserActivated(IUserService userService, IHDEmailGenerator<UserActivatedByAdminTemplateData> emailGenerator,
        ICoreModuleConfig config, IUnitOfWork unitOfWork, INVisionSettingsService nvisionSettingsService)
    {
        _userService = userService;
        _emailGenerator = emailGenerator;
        _unitOfWork = unitOfWork;
        _nvisionSettingsService = nvisionSettingsService;
        // The config is used only to build this handler's own UrlGenerator, which supplies the
        // login URL.
        _urlGenerator = new UrlGenerator(config);
    }

    public void Handle(UserActivatedNotificationRequired domainEvent)
    {
        // The settings cache is cleared first, before the user is loaded and the email is
        // generated.
        _nvisionSettingsService.ClearCache();
        User user = _userService.Get(domainEvent.UserId);
        // The template data carries the whole User entity plus the login URL; Process is then
        // called with null as its second argument.
        var templateData = new UserActivatedByAdminTemplateData { User = user, LoginPage = _urlGenerator.GetLoginUrl() };

        _emailGenerator.Process<UserActivatedByAdminTemplate>(templateData, null);

        _unitOfWork.SaveChanges();
    }
}
