/*
 * A scheduled job that asks for yesterday's productivity reports. It first collects the ids of
 * supervisors of groups that have supervisor access to productivity. It then selects receivers:
 * users who are not denied access to other users, have an email, and are an admin, have
 * subordinates, or supervise one of those groups. If daily alerts are enabled and at least one
 * receiver exists, it raises a single ProductivityReportsNeeded event carrying the alert settings
 * and then saves the unit of work. Otherwise it does nothing.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.BusinessView.Settings;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.BusinessView;

namespace Tallarel.BusinessView.Handlers.Jobs
{
	public class ProductivityAlertsRunner : ICronExecutable
	{
		private readonly IApplicationSettingsService _applicationSettingsService;
		private readonly IEventBus _eventBus;
		private readonly ILocalUserGroupRepository _localUserGroupRepository;
		private readonly ILocalUserRepository _localUserRepository;
		private readonly IUnitOfWork _unitOfWork;

		public ProductivityAlertsRunner(ILocalUserRepository localUserRepository,
			ILocalUserGroupRepository localUserGroupRepository,
			IEventBus eventBus,
			IApplicationSettingsService applicationSettingsService,
			IUnitOfWork unitOfWork)
		{
			_localUserRepository = localUserRepository;
			_localUserGroupRepository = localUserGroupRepository;
			_eventBus = eventBus;
			_applicationSettingsService = applicationSettingsService;
			_unitOfWork = unitOfWork;
		}

		public void Execute()
		{
			// Groups without a supervisor are skipped. Distinct keeps each supervisor id only once
			// even if that person supervises several groups.
			var groupSupervisorsIds = _localUserGroupRepository.GetAll()
				.Where(g => g.HasSupervisorAccessToProductivity && g.IdSupervisor != null)
				.Select(g => g.IdSupervisor.Value)
				.Distinct()
				.ToList();

			// Users without an email are excluded because they cannot receive the report.
			var userIdsInBVApp = _localUserRepository.GetAll()
				.Where(u => !u.AccessDeniedToOthersUsers)
				.Where(u => !string.IsNullOrEmpty(u.Email) && (u.UserRoleBv == UserRoleSt.Admin || u.AllSubordinates.Any() || groupSupervisorsIds.Contains(u.Id)))
				.Select(u => u.Id)
				.Distinct()
				.ToArray();

			var settings = _applicationSettingsService.GetProductivityAlertSettings();

			// Both conditions must hold; an empty receiver list triggers no event.
			if (settings.DailyProductivityAlert && userIdsInBVApp.Any())
			{
				// The start is local midnight yesterday converted to UTC. The end is the same
				// value, so how the one-day range is read is left to the event's consumers.
				var dateFrom = DateTime.Now.Date.AddDays(-1).ToUniversalTime();
				var dateTo = dateFrom;

				_eventBus.Trigger(
				new ProductivityReportsNeeded(
					from: dateFrom,
					to: dateTo,
					userReceiverIds: userIdsInBVApp,
					origin: new Origin(type: OriginType.ProductivityAlerts),
					productivityAlertEnabled: settings.ProductivityAlertEnabled,
					productivityAlertThreshold: settings.ProductivityAlertThreshold,
					unProductiveAlertEnabled: settings.UnProductiveAlertEnabled,
					unProductiveAlertThreshold: settings.UnProductiveAlertThreshold)
				);

				// The save comes after Trigger so that anything the event caused is committed.
				_unitOfWork.SaveChanges();
			}
		}
	}
}
