/*
 * A scheduled job that starts data retention cleanup. When retention is enabled it works out a
 * cutoff from the retention period, raises UsersActivityDataDeleteRequest with that cutoff, and
 * saves the unit of work. When retention is disabled it does nothing.
 */
using System;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.BusinessView.Settings;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Handlers.Jobs
{
	public class RetentionDataCleaningRunner : ICronExecutable
	{
		private readonly IApplicationSettingsService _applicationSettingsService;
		private readonly IEventBus _eventBus;
		private readonly IUnitOfWork _unitOfWork;

		public RetentionDataCleaningRunner(IEventBus eventBus,
			IApplicationSettingsService applicationSettingsService,
			IUnitOfWork unitOfWork)
		{
			_eventBus = eventBus;
			_applicationSettingsService = applicationSettingsService;
			_unitOfWork = unitOfWork;
		}

		public void Execute()
		{
			var dataRetentionSettings = _applicationSettingsService.GetDataRetentionSettings();

			if (dataRetentionSettings.DataRetentionEnabled)
			{
				// The cutoff is local midnight today minus the retention period in days, converted
				// to UTC. For example, with a period of 30 the cutoff is local midnight 30 days
				// ago, and data older than that is deleted.
				var dateTo = DateTime.Today.Date.AddDays(-dataRetentionSettings.DataRetentionPeriod).ToUniversalTime();

				_eventBus.Trigger(new UsersActivityDataDeleteRequest(deleteOlderThen: dateTo, new Origin(type: OriginType.DataRetentionClean)));
				_unitOfWork.SaveChanges();
			}
		}
	}
}
