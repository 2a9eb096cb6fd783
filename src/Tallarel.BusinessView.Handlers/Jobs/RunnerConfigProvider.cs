/*
 * Maps each known job class to its cron expression from the scheduler configuration, and throws a
 * not-found exception for any other type.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Scheduler;
using System;
using System.Collections.Generic;

namespace Tallarel.BusinessView.Handlers.Jobs
{
	/// <summary>
	/// Supplies the cron expressions for the two jobs.
	/// </summary>
	public interface ISchedulerConfig
	{
		string DataRetentionCleanerCronExpression { get; }

		string ProductivityAlertsRunnerCronExpression { get; }
	}

	public class RunnerConfigProvider : IRunnerConfigProvider
	{
		/// <summary>
		/// The map is filled once in the constructor, so changes to the configuration after
		/// construction are not seen.
		/// </summary>
		private readonly IDictionary<Type, string> _configurations;

		public RunnerConfigProvider(ISchedulerConfig config)
		{
			_configurations = new Dictionary<Type, string>
			{
				{ typeof(ProductivityAlertsRunner), config.ProductivityAlertsRunnerCronExpression },
				{ typeof(RetentionDataCleaningRunner), config.DataRetentionCleanerCronExpression }
			};
		}

		public string Get(Type runnerType)
		{
			if (!_configurations.ContainsKey(runnerType))
			{
				// The exception type is NotFoundException built over the requested runner type and
				// created by reflection.
				throw (Exception)Activator.CreateInstance(typeof(NotFoundException<>).MakeGenericType(runnerType));
			}

			return _configurations[runnerType];
		}
	}
}
