/*
 * When a user registers and the activation mode requires an administrator, emails the super admin
 * about the new account with an activation link. In any other mode nothing is sent or saved. The
 * user-facing registration handler covers the immediate email confirmation mode, so at most one of
 * the two sends for a given setting.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Model.Courier.Settings;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Users;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Handlers.Emails.Users;

public class SendEmailToAdminOnUserRegistered : IHandle<UserRegistered>
{
    private readonly IHDEmailGenerator<UserWaitForActivationTemplateData> _emailGenerator;
    private readonly INVisionSettingsService _nvisionSettingsService;
    private readonly IUnitOfWork _unitOfWork;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUserService _userService;

    public SendEmailToAdminOnUserRegistered(IUserService userService, INVisionSettingsService nvisionSettingsService, ICoreModuleConfig config,
        IUnitOfWork unitOfWork, IHDEmailGenerator<UserWaitForActivationTemplateData> emailGenerator)
    {
        _userService = userService;
        _urlGenerator = new UrlGenerator(config);
        _unitOfWork = unitOfWork;
        _emailGenerator = emailGenerator;
        _nvisionSettingsService = nvisionSettingsService;
    }

    public void Handle(UserRegistered domainEvent)
    {
        // The cache is cleared before the check, so Get reads the activation mode after the clear
        // rather than from earlier cached settings.
        _nvisionSettingsService.ClearCache();
        if (_nvisionSettingsService.Get(false).User.ActivationMode != ActivationMode.NewUserRequiresActivationFromAdministrator)
        {
            return;
        }

        int superAdminId = _userService.GetSuperAdminId();
        var superAdmin = _userService.Get(superAdminId);
        var user = _userService.Get(domainEvent.UserId);

        // User and FullName describe the super admin, while UserFullName and UserEmail describe
        // the newly registered user. The event's activation token is turned into the activation
        // URL.
        var templateData = new UserWaitForActivationTemplateData
        {
            User = superAdmin, FullName = superAdmin.GetFullNameOrUserName(), UserFullName = user.GetFullNameOrUserName(), UserEmail = user.Email, ActivationUrl = _urlGenerator.GetActivationUrl(domainEvent.ActivationToken)
        };
        _emailGenerator.Process<UserWaitForActivationTemplate>(templateData, null);

        _unitOfWork.SaveChanges();
    }
}
