/*
 * Plans scheduled report generation for the job scheduler. On each planning pass it opens a scope
 * that carries the system call context and reads the reports that are still Planned and belong to
 * a schedule. Each schedule with at least one due report becomes one job, and the plan also
 * carries the earliest future report time as the next run. Later, each job sends a MediatR command
 * that generates that schedule's due occurrence.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.ScheduleReport;
using Tallarel.nVisionDotNet.Scheduling.App;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Jobs;

public sealed class ReportOccurrenceJobFactory(IServiceScopeFactory scopeFactory) : IJobFactory
{
	public const string FactoryName = "report-occurrences";
	/// <summary>
	/// Every job created here gets the same limit of five minutes.
	/// </summary>
	private static readonly TimeSpan JobTimeout = TimeSpan.FromMinutes(5);

	public string Name => FactoryName;

	public async Task<JobPlan> PlanAsync(DateTimeOffset now, CancellationToken cancellationToken)
	{
		var nowUtc = now.UtcDateTime;

		// The scope is disposed when PlanAsync returns, so jobs resolve their services from the
		// provider they are given when they run.
		await using var scope = scopeFactory.CreateAsyncScopeWithCallContext(SystemCallContext.Instance);
		var dbContext = scope.ServiceProvider.GetRequiredService<INVisionDbContext>();

		var planned = dbContext.Reports
			.AsNoTracking()
			.Where(x => x.GenerationStatus == ReportStatus.Planned && x.ScheduleId != null);

		// A report counts as due when its time equals now or is earlier. Distinct folds several
		// due reports of one schedule into a single job, whose key is the schedule id as a string.
		var dueScheduleIds = await planned
			.Where(x => x.ScheduleTime <= nowUtc)
			.Select(x => x.ScheduleId!.Value)
			.Distinct()
			.ToListAsync(cancellationToken);

		// This is null when no planned report lies in the future, so the plan then has no next run
		// time.
		var nextOccurrence = await planned
			.Where(x => x.ScheduleTime > nowUtc)
			.MinAsync(x => (DateTime?)x.ScheduleTime, cancellationToken);

		var dueJobs = dueScheduleIds
			.Select(CreateJob)
			.ToList();

		return new JobPlan(
			dueJobs,
			nextOccurrence?.ToUtc() is { } nextRunAt ? new DateTimeOffset(nextRunAt) : null);
	}

	private static DueJob CreateJob(Guid scheduleId) =>
		new(scheduleId.ToString(), async (serviceProvider, cancellationToken) =>
		{
			await serviceProvider.GetRequiredService<IMediator>().Send(
				new GenerateDueReportOccurrenceCommand { ReportScheduleId = scheduleId },
				cancellationToken);

			return JobResult.Completed;
		}, JobTimeout);
}
