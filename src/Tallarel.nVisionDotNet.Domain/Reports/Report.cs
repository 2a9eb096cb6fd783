/*
 * Tracks one run of a report through two linked statuses, generation and delivery. A manual report
 * starts Pending with delivery NotApplicable. A scheduled report starts Planned with delivery
 * WaitingForGeneration and needs MarkAsPending before it runs. Transitions check the current
 * statuses and return the same instance unchanged when they don't apply, instead of throwing.
 * Successful generation opens delivery, which moves from Pending to Queued to Sent or Failed.
 * NeedsAttention marks failures.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.Reports.Events;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.Reports;

public class Report : AggregateRoot<Guid>, IVersionedEntity, ISoftDelete
{
	public Guid TemplateId { get; private set; }
	public Guid? TemplateVersionId { get; private set; }
	public Guid? ScheduleId { get; private set; }
	public int? CreatedBy { get; set; }
	public int? CanceledBy { get; set; }
	public Guid? FileId { get; private set; }
	public ReportTrigger Trigger { get; private set; }
	public DateTime CreatedDate { get; set; }
	public DateTime ScheduleTime { get; private set; }
	public DateTime? StartedDate { get; private set; }
	public DateTime? CompletedDate { get; private set; }
	public DateTime? DeliveredDate { get; private set; }
	public ReportStatus GenerationStatus { get; private set; }
	public string? GenerationErrorMessage { get; private set; }
	public ReportDeliveryStatus DeliveryStatus { get; private set; }
	public string? DeliveryErrorMessage { get; private set; }
	public string? DeliveryEmailId { get; private set; }
	public DateTime? DeliveryQueuedDate { get; private set; }
	public string? EmailAddressesJson { get; private set; }
	public ReportFileFormat FileFormat { get; private set; }
	public bool NeedsAttention { get; private set; }
	public string? ParametersJson { get; private set; }
	public uint Version { get; private set; }
	public bool SoftDeleted { get; private set; }
	public ReportTemplate Template { get; private set; } = null!;
	public ReportTemplateVersion? TemplateVersion { get; private set; }
	public ReportSchedule? Schedule { get; private set; }
	public ReportFile? File { get; private set; }
	public User? CreatedByUser { get; private set; }
	public User? CanceledByUser { get; private set; }

	private Report() { }

	/// <summary>
	/// Builds a manual report that already has its template version and parameters, so it starts
	/// Pending and skips MarkAsPending; no delivery is planned.
	/// </summary>
	public static Report CreateOnDemand(ReportTemplate reportTemplate,
		ReportTemplateVersion reportTemplateVersion, DateTime scheduleTime, DateTime now, 
		ReportFileFormat fileFormat, string parametersJson, int createBy)
	{
		var report = new Report()
		{
			Id = NewId.NextGuid(),
			TemplateId = reportTemplate.Id,
			Template = reportTemplate,
			TemplateVersionId = reportTemplateVersion.Id,
			TemplateVersion = reportTemplateVersion,
			Trigger = ReportTrigger.Manual,
			ScheduleTime = scheduleTime,
			CreatedDate = now,
			GenerationStatus = ReportStatus.Pending,
			DeliveryStatus = ReportDeliveryStatus.NotApplicable,
			FileFormat = fileFormat,
			ParametersJson = parametersJson,
			CreatedBy = createBy
		};

		report.PublishEvent(new ReportCreatedEvent(report.Id, reportTemplate.Id));

		return report;
	}

	/// <summary>
	/// Builds a report from a schedule that has no template version or parameters yet; it takes the
	/// schedule's file format, and CreatedBy and ParametersJson stay null.
	/// </summary>
	public static Report CreateScheduled(ReportTemplate reportTemplate, ReportSchedule reportSchedule, DateTime scheduleTime, DateTime now)
	{
		var report = new Report()
		{
			Id = NewId.NextGuid(),
			TemplateId = reportTemplate.Id,
			Template = reportTemplate,
			ScheduleId = reportSchedule.Id,
			Schedule = reportSchedule,
			Trigger = ReportTrigger.Scheduled,
			ScheduleTime = scheduleTime,
			CreatedDate = now,
			GenerationStatus = ReportStatus.Planned,
			DeliveryStatus = ReportDeliveryStatus.WaitingForGeneration,
			FileFormat = reportSchedule.FileFormat,
		};

		report.PublishEvent(new ReportCreatedEvent(report.Id, reportTemplate.Id));

		return report;
	}

	public Report Reschedule(ReportSchedule reportSchedule, DateTime scheduleTime)
	{
		// Only the report's own schedule may move it; a manual report has a null ScheduleId, so
		// this check always throws for one.
		if (reportSchedule.Id != ScheduleId)
			throw new InvalidOperationException("Schedule mismatch");

		// Once generation has left Planned, the time and format are fixed and the call does
		// nothing.
		if (GenerationStatus != ReportStatus.Planned)
			return this;

		ScheduleTime = scheduleTime;
		FileFormat = reportSchedule.FileFormat;

		return this;
	}

	/// <summary>
	/// Creates a new Pending manual report that copies template, schedule link, time, format and
	/// parameters, owned by the retrying user; this report is left unchanged. The Template
	/// navigation must be loaded, and an unloaded Schedule gives a null ScheduleId.
	/// </summary>
	public Report CloneForRetry(DateTime now, int createdBy)
	{
		var report = new Report()
		{
			Id = NewId.NextGuid(),
			TemplateId = Template.Id,
			Template = Template,
			ScheduleId = Schedule?.Id,
			Schedule = Schedule,
			Trigger = ReportTrigger.Manual,
			ScheduleTime = ScheduleTime,
			CreatedDate = now,
			GenerationStatus = ReportStatus.Pending,
			DeliveryStatus = ReportDeliveryStatus.NotApplicable,
			FileFormat = FileFormat,
			ParametersJson = ParametersJson,
			CreatedBy = createdBy
		};

		report.PublishEvent(new ReportCreatedEvent(report.Id, report.Template.Id));

		return report;
	}

	public Report MarkAsPending(ReportTemplateVersion reportTemplateVersion, string parametersJson)
	{
		// Both mismatch checks throw even when the report has already left Planned; only after
		// them does a non-Planned status make the call a no-op.
		if (reportTemplateVersion.ReportTemplateId != TemplateId)
			throw new InvalidOperationException("Template mismatch");

		if (string.IsNullOrEmpty(parametersJson))
			throw new InvalidOperationException("Missing parameters");

		if (GenerationStatus != ReportStatus.Planned)
			return this;

		ParametersJson = parametersJson;
		GenerationStatus = ReportStatus.Pending;
		TemplateVersion = reportTemplateVersion;
		TemplateVersionId = reportTemplateVersion.Id;

		return this;
	}

	/// <summary>
	/// Only Failed, Succeeded and Cancelled block a start; every other status, Running included,
	/// gets a new StartedDate and another started event. LastModifiedBy is null when no schedule is
	/// loaded.
	/// </summary>
	public Report StartGeneration(DateTime now)
	{
		if (GenerationStatus is ReportStatus.Failed or ReportStatus.Succeeded or ReportStatus.Cancelled)
			return this;

		StartedDate = now;
		GenerationStatus = ReportStatus.Running;

		PublishEvent(new ReportGenerationStartedEvent(Id, Template.Name) { LastModifiedBy = Schedule?.UpdatedBy });


		return this;
	}
	/// <summary>
	/// Only a Running report can succeed. It creates the file, copies its id into FileId, and moves
	/// delivery to Pending only when delivery was WaitingForGeneration; manual reports stay
	/// NotApplicable.
	/// </summary>
	public Report CompleteGeneration(byte[] data, string fileName, DateTime now)
	{
		if (GenerationStatus is not ReportStatus.Running)
			return this;

		CompletedDate = now;
		GenerationStatus = ReportStatus.Succeeded;
		File = new ReportFile(data, fileName, now);
		FileId = File.Id;
		if (DeliveryStatus == ReportDeliveryStatus.WaitingForGeneration)
			DeliveryStatus = ReportDeliveryStatus.Pending;
		GenerationErrorMessage = null;

		PublishEvent(new ReportGenerationSucceededEvent(Id, Template.Name) { LastModifiedBy = Schedule?.UpdatedBy });

		return this;
	}

	public Report FailGeneration(DateTime now, string errorMessage)
	{
		// Failed, TimedOut and Cancelled are left alone; any other status, Succeeded included,
		// becomes GenerationFailed, stops delivery and sets NeedsAttention.
		if (GenerationStatus is ReportStatus.Failed or ReportStatus.TimedOut or ReportStatus.Cancelled)
			return this;

		CompletedDate = now;
		GenerationStatus = ReportStatus.GenerationFailed;
		GenerationErrorMessage = errorMessage;
		DeliveryStatus = ReportDeliveryStatus.NotApplicable;
		NeedsAttention = true;


		PublishEvent(new ReportGenerationFailedEvent(Id, Template.Name) { ErrorMessage = errorMessage, LastModifiedBy = Schedule?.UpdatedBy });

		return this;
	}

	/// <summary>
	/// Only a Running report can time out; it stops delivery and sets NeedsAttention like a
	/// failure, but publishes no event.
	/// </summary>
	public Report TimeoutGeneration(DateTime now)
	{
		if (GenerationStatus is not ReportStatus.Running)
			return this;

		CompletedDate = now;
		GenerationStatus = ReportStatus.TimedOut;
		DeliveryStatus = ReportDeliveryStatus.NotApplicable;
		NeedsAttention = true;

		return this;
	}

	/// <summary>
	/// Records the cancelling user, which may be null, and stops delivery without an event.
	/// </summary>
	public Report Cancel(int? userId, DateTime now)
	{
		if (GenerationStatus is ReportStatus.Failed or ReportStatus.Succeeded or ReportStatus.Cancelled)
			return this;

		CompletedDate = now;
		GenerationStatus = ReportStatus.Cancelled;
		DeliveryStatus = ReportDeliveryStatus.NotApplicable;
		CanceledBy = userId;

		return this;
	}

	public Report StartDelivery()
	{
		if (GenerationStatus is not ReportStatus.Succeeded || DeliveryStatus is not ReportDeliveryStatus.Pending)
			return this;

		DeliveryStatus = ReportDeliveryStatus.Pending;

		return this;
	}

	/// <summary>
	/// Needs generation Succeeded and delivery Pending, e.g. a scheduled report after
	/// CompleteGeneration; a manual report with delivery NotApplicable is ignored. No event is
	/// raised.
	/// </summary>
	public Report QueueDelivery(DateTime now, string emailId, string emailAddressesJson)
	{
		if (GenerationStatus is not ReportStatus.Succeeded || DeliveryStatus is not ReportDeliveryStatus.Pending)
			return this;

		DeliveryStatus = ReportDeliveryStatus.Queued;
		DeliveryEmailId = emailId;
		DeliveryQueuedDate = now;
		EmailAddressesJson = emailAddressesJson;

		return this;
	}

	/// <summary>
	/// Only generation success is checked, so any delivery status becomes Sent, and these
	/// recipients replace the ones stored when the report was queued.
	/// </summary>
	public Report CompleteDelivery(DateTime now, string emailAddressesJson)
	{
		if (GenerationStatus is not ReportStatus.Succeeded)
			return this;

		DeliveredDate = now;
		DeliveryStatus = ReportDeliveryStatus.Sent;
		DeliveryErrorMessage = null;
		EmailAddressesJson = emailAddressesJson;

		PublishEvent(new ReportDeliverySucceededEvent(Id, Template.Name) { EmailAddressesJson = emailAddressesJson, LastModifiedBy = Schedule?.UpdatedBy });

		return this;
	}

	/// <summary>
	/// Also gated only on generation success; DeliveredDate holds the time of the failed attempt.
	/// </summary>
	public Report FailDelivery(DateTime now, string errorMessage, string emailAddressesJson)
	{
		if (GenerationStatus is not ReportStatus.Succeeded)
			return this;

		DeliveredDate = now;
		DeliveryStatus = ReportDeliveryStatus.Failed;
		DeliveryErrorMessage = errorMessage;
		NeedsAttention = true;
		EmailAddressesJson = emailAddressesJson;

		PublishEvent(new ReportDeliveryFailedEvent(Id, Template.Name) { ErrorMessage = errorMessage, EmailAddressesJson = emailAddressesJson, LastModifiedBy = Schedule?.UpdatedBy });

		return this;
	}

	/// <summary>
	/// With generation Succeeded and delivery back at Pending, HasErrors is false, so
	/// NeedsAttention clears.
	/// </summary>
	public Report ResetDeliveryForRetry()
	{
		if (GenerationStatus is not ReportStatus.Succeeded || DeliveryStatus is not ReportDeliveryStatus.Failed)
			return this;

		DeliveryStatus = ReportDeliveryStatus.Pending;
		DeliveryErrorMessage = null;
		NeedsAttention = HasErrors;

		return this;
	}

	public Report IgnoreErrors()
	{
		// The statuses stay unchanged, so HasErrors can still be true afterwards.
		NeedsAttention = false;

		return this;
	}

	public bool HasGenerationErrors => GenerationStatus is ReportStatus.GenerationFailed or ReportStatus.TimedOut;
	public bool HasDeliveryErrors => DeliveryStatus is ReportDeliveryStatus.Failed;
	/// <summary>
	/// Combines both checks; e.g. generation Succeeded with delivery Failed gives true.
	/// </summary>
	public bool HasErrors => GenerationStatus is ReportStatus.GenerationFailed or ReportStatus.TimedOut || DeliveryStatus is ReportDeliveryStatus.Failed;
}
