/*
 * Emails the address someone tried to use for a password reset when no matching account was found.
 * The message includes the requester's IP address, operating system, the system name, and, when
 * one is set, an administrator contact written as a mailto link. The email is produced through the
 * email generator, and the unit of work is saved afterwards to keep it.
 */
using Tallarel.BusinessView.App;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Email.Templates.Users;
using Tallarel.BusinessView.Email.Url;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Handlers.Emails.Users
{
	public class SendEmailOnPasswordResetNotFound : IHandle<PasswordResetUserNotFound>
	{
		private readonly IBVModuleConfig _config;
		private readonly IEmailGenerator<ResetPasswordNoExistTemplateData> _emailGenerator;
		private readonly UrlGenerator _generator;
		private readonly ILocalUserRepository _localUserRepository;
		private readonly IUnitOfWork _unitOfWork;

		public SendEmailOnPasswordResetNotFound(IUnitOfWork unitOfWork, UrlGenerator generator, ILocalUserRepository localUserRepository, IEmailGenerator<ResetPasswordNoExistTemplateData> emailGenerator, IBVModuleConfig config)
		{
			_unitOfWork = unitOfWork;
			_generator = generator;
			_emailGenerator = emailGenerator;
			_localUserRepository = localUserRepository;
			_config = config;
		}

		public void Handle(PasswordResetUserNotFound domainEvent)
		{
			// The administrator email may be null or empty when none is configured.
			var administratorEmail = _localUserRepository.GetAdministratorEmail();
			// With no administrator email the field becomes an empty string, so the template never
			// receives a bare "mailto:" prefix.
			var policies = new ResetPasswordNoExistTemplateData
			{
				EmailAddress = domainEvent.Email,
				AdministratorEmail = !string.IsNullOrEmpty(administratorEmail) ? "mailto:" + administratorEmail : string.Empty,
				ClientIp = domainEvent.IpAddress,
				OperatingSystem = domainEvent.OperatingSystem,
				SystemName = _config.SystemName
			};

			// Generating the email comes before SaveChanges, so the email is persisted in the same
			// commit.
			_emailGenerator.Process<ResetPasswordNoExistTemplate>(policies);
			_unitOfWork.SaveChanges();
		}
	}
}
