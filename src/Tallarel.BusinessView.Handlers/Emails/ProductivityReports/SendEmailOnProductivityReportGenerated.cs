/*
 * Sends a productivity report email to one receiver when a report is generated. Handle looks the
 * receiver up, including deleted users, and skips users marked deleted. PrepareDataForReport loads
 * the alerts whose ids are listed in the event. It fills up to two lists, one for low productivity
 * and one for excess unproductive time, and each list is filled only when its alert type is
 * enabled. The email is then generated and the unit of work is saved, so the generated email is
 * kept only after SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.App;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Email.Templates.ProductivityReports;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.BusinessView.ProductivityAlerts;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Handlers.Emails.ProductivityReports
{
	public class SendEmailOnProductivityReportGenerated : IHandle<ProductivityReportGenerated>
	{
		private readonly IBVModuleConfig _config;
		private readonly IEmailGenerator<ProductivityReportTemplateData> _emailGenerator;
		private readonly ILocalUserRepository _localUserRepository;
		private readonly IUserProductivityAlertsRepository _productivityAlertsRepository;
		private readonly IUnitOfWork _unitOfWork;

		public SendEmailOnProductivityReportGenerated(ILocalUserRepository localUserRepository,
			IUnitOfWork unitOfWork,
			IEmailGenerator<ProductivityReportTemplateData> emailGenerator,
			IBVModuleConfig config,
			IUserProductivityAlertsRepository productivityAlertsRepository)
		{
			_localUserRepository = localUserRepository;
			_unitOfWork = unitOfWork;
			_emailGenerator = emailGenerator;
			_config = config;
			_productivityAlertsRepository = productivityAlertsRepository;
		}

		public void Handle(ProductivityReportGenerated domainEvent)
		{
			// A deleted receiver gets no email and nothing is saved.
			if (TryGetUser(domainEvent.UserReceiverId, out User user))
			{
				_emailGenerator.Process<ProductivityReportTemplate>(PrepareDataForReport(domainEvent, user));
				_unitOfWork.SaveChanges();
			}
		}

		/// <summary>
		/// Builds the template data. A disabled alert type produces an empty list, not null.
		/// </summary>
		private ProductivityReportTemplateData PrepareDataForReport(ProductivityReportGenerated domainEvent, User user)
		{
			// Only the alerts named in the event are kept. The two threshold filters below work on
			// this list in memory.
			List<UserProductivityAlert> allAlerts = _productivityAlertsRepository.GetAll()
				.Where(a => domainEvent.UserProductivityAlertsIds.Contains(a.Id))
				.ToList();

			// ProductivityIndex is scaled by 100 to compare it with the threshold. For example,
			// 0.45 becomes 45, which is below a threshold of 50, so that user is listed; the
			// lowest index comes first. UnProductiveTime is in seconds and is compared in minutes.
			// For example, 5400 seconds divided by 60 is 90, which exceeds a threshold of 60, so
			// that user is listed; the longest time comes first.
			return new ProductivityReportTemplateData
			{
				BusinessViewName = _config.SystemName,
				Receiver = user,
				From = domainEvent.From,
				To = domainEvent.To,
				UnProductiveAlertThreshold = domainEvent.UnProductiveAlertThreshold,
				ProductivityAlertThreshold = domainEvent.ProductivityAlertThreshold,
				ProductivityAlertEnabled = domainEvent.ProductivityAlertEnabled,
				UnProductiveAlertEnabled = domainEvent.UnProductiveAlertEnabled,
				UsersWithProductivityIndexBelowThreshold = domainEvent.ProductivityAlertEnabled
					? allAlerts.Where(a => a.ProductivityIndex * 100 < domainEvent.ProductivityAlertThreshold)
						.OrderBy(a => a.ProductivityIndex)
						.Select(a => new UserWithProductivityIndexBelowThreshold
						{
							UserId = a.User.Id,
							UserName = a.User.UserName,
							Email = a.User.Email,
							FullName = a.User.FullName,
							ProductivityIndex = a.ProductivityIndex
						})
						.ToList()
					: new List<UserWithProductivityIndexBelowThreshold>(),

				UsersWithUnproductiveTimeExceeded = domainEvent.UnProductiveAlertEnabled
					? allAlerts.Where(a => a.UnProductiveTime / 60 > domainEvent.UnProductiveAlertThreshold)
						.OrderByDescending(a => a.UnProductiveTime)
						.ToList()
						.Select(a => new UserWithUnproductiveTimeExceeded
						{
							UserId = a.User.Id,
							UserName = a.User.UserName,
							Email = a.User.Email,
							FullName = a.User.FullName,
							UnproductiveTime = TimeSpan.FromSeconds(a.UnProductiveTime)
						})
						.ToList()
					: new List<UserWithUnproductiveTimeExceeded>()
			};
		}

		/// <summary>
		/// Searches users including deleted ones, so a removed receiver is found and then reported
		/// as unusable.
		/// </summary>
		private bool TryGetUser(int userId, out User user)
		{
			// First throws when no user has this id, so an unknown id ends Handle with an
			// exception instead of returning false.
			user = _localUserRepository.GetAllWithDeleted().First(u => u.Id == userId);

			// Returns true only for a user who is not deleted. The out value is set in both cases.
			return !user.Deleted;
		}
	}
}
