/*
 * Sends the password reset email when an existing user asks for a reset. Handle reads the
 * administrator address and loads the user by the event's user id. It builds a reset link from the
 * event's token with the URL generator, then adds the client IP and operating system. The email
 * generator processes the reset template with that data, and the unit of work is committed last.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.SecurityDashboard.Email.Templates.Users;
using Tallarel.SecurityDashboard.Email.Templates.Users.Base;
using Tallarel.SecurityDashboard.Email.Url;

using Tallarel.SecurityDashboard.Users;
using Tallarel.SecurityDashboard.Users.DomainEvents;


namespace Tallarel.SecurityDashboard.Handlers.Emails.Users
{
    public class SendEmailOnPasswordResetRequested : IHandle<PasswordResetRequested>
    {
        private readonly IEmailGenerator<ResetPasswordTemplateData> _emailGenerator;
        private readonly UrlGenerator _generator;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        /// <summary>
        /// The config parameter is accepted here but not kept in a field.
        /// </summary>
        public SendEmailOnPasswordResetRequested(IUserService userService, ICoreModuleConfig config, UrlGenerator generator, IEmailGenerator<ResetPasswordTemplateData> emailGenerator, ILocalUserRepository localUserRepository, IUnitOfWork unitOfWork)
        {
            _userService = userService;
            _emailGenerator = emailGenerator;
            _generator = generator;
            _unitOfWork = unitOfWork;
            _localUserRepository = localUserRepository;
        }

        public void Handle(PasswordResetRequested domainEvent)
        {
            // The administrator address can be absent, so the template data below keeps a mailto
            // link only when it has a value.
            var adminEmail = _localUserRepository.GetAdministratorEmail();

            // The user is fetched by id from the event rather than taken from the event itself, so
            // the template gets the full user object.
            var user = _userService.Get(domainEvent.UserId);

            // The reset link comes only from the event's token, and the administrator address
            // follows the same empty-or-mailto rule as in the not-found handler.
            var data = new ResetPasswordTemplateData
            {
                User = user,
                AdministratorEmail = !string.IsNullOrEmpty(adminEmail) ? "mailto:" + adminEmail : string.Empty,
                PasswordResetUrl = _generator.SetNewPasswordUrl(domainEvent.Token),
                ClientIp = domainEvent.IpAddress,
                OperatingSystem = domainEvent.OperatingSystem,
                SystemName = "nVision AdminCenter"
            };

            _emailGenerator.Process<ResetPasswordTemplate>(data);

            // Saving comes after Process, so the commit covers whatever pending work remains once
            // the email step is done.
            _unitOfWork.SaveChanges();
        }
    }
}
