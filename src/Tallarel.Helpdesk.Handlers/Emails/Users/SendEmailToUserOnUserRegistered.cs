/*
 * When a user registers under immediate email confirmation without administrator activation,
 * emails that user an activation link built from the event's token and saves; other modes return
 * early. The admin-facing handler takes the mode that needs administrator activation, so a
 * registration triggers at most one of these two emails.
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

public class SendEmailToUserOnUserRegistered : IHandle<UserRegistered>
{
    private readonly IHDEmailGenerator<UserActivationTemplateData> _emailGenerator;
    private readonly INVisionSettingsService _nvisionSettingsService;
    private readonly IUnitOfWork _unitOfWork;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUserService _userService;

    public SendEmailToUserOnUserRegistered(IUserService userService, INVisionSettingsService nvisionSettingsService, ICoreModuleConfig config,
        IUnitOfWork unitOfWork, IHDEmailGenerator<UserActivationTemplateData> emailGenerator)
    {
        _userService = userService;
        _urlGenerator = new UrlGenerator(config);
        _unitOfWork = unitOfWork;
        _emailGenerator = emailGenerator;
        _nvisionSettingsService = nvisionSettingsService;
    }

    public void Handle(UserRegistered domainEvent)
    {
        _nvisionSettingsService.ClearCache();
        // Settings are read after clearing the cache, as in the admin handler, so the mode checked
        // is the one current after the clear.
        if (_nvisionSettingsService.Get(false).User.ActivationMode != ActivationMode.ImmediateEmailConfirmationWithoutAdministratorActivation)
        {
            return;
        }

        User user = _userService.Get(domainEvent.UserId);
        // FullName falls back through GetFullNameOrUserName, and the same user is placed in the
        // template data as User.
        var templateData = new UserActivationTemplateData { User = user, FullName = user.GetFullNameOrUserName(), ActivationUrl = _urlGenerator.GetActivationUrl(domainEvent.ActivationToken) };
        _emailGenerator.Process<UserActivationTemplate>(templateData, null);

        _unitOfWork.SaveChanges();
    }
}
