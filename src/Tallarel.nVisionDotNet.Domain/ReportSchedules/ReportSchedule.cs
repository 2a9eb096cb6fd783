/*
 * Aggregate for a recurring report run: which template, file format, cron expression, UTC start
 * date, recipients and parameter JSON. It is built either from a saved parameter set, copying its
 * JSON and schema version, or from raw JSON stamped with the template's current version. Each
 * mutator compares before acting and publishes events only for aspects that changed, so unchanged
 * input publishes nothing. Deletion is soft and flips SoftDeleted once.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.Extensions;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportSchedules;

public sealed class ReportSchedule : AuditableAggregateRoot<Guid>, ISoftDelete
{
	public Guid TemplateId { get; private set; }

	public string Name { get; private set; } = null!;
	public string? Description { get; private set; }
	public ReportFileFormat FileFormat { get; private set; }
	public string Cron { get; private set; } = null!;
	public DateTime StartDate { get; private set; }
	public string RecipientsJson { get; private set; } = null!;
	public string ParametersJson { get; private set; } = null!;
	public int ParametersSchemaVersion { get; private set; }

	public bool SoftDeleted { get; private set; }

	public ReportTemplate Template { get; private set; } = null!;
	public User? CreatedByUser { get; private set; }
	public User? UpdatedByUser { get; private set; }

	private ReportSchedule()
	{
	}

	/// <summary>
	/// The parameter set only supplies its JSON and schema version. The schedule keeps no reference
	/// to it, so later edits to the set do not reach the schedule.
	/// </summary>
	public static ReportSchedule Create(
		ReportTemplate reportTemplate,
		ReportParameterSet reportParameterSet,
		string name,
		string? description,
		ReportFileFormat fileFormat,
		string cron,
		DateTime startDate,
		string recipientsJson)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);
		ArgumentException.ThrowIfNullOrWhiteSpace(cron);
		ArgumentException.ThrowIfNullOrWhiteSpace(recipientsJson);
		// Rejects Local and Unspecified kinds instead of converting them; a date parsed without
		// offset information is Unspecified and fails here.
		EnsureUtc(startDate, nameof(startDate));

		var reportSchedule = new ReportSchedule
		{
			Id = NewId.NextGuid(),
			TemplateId = reportTemplate.Id,
			Template = reportTemplate,
			ParametersJson = reportParameterSet.ParametersJson,
			ParametersSchemaVersion = reportParameterSet.ParametersSchemaVersion,
			Name = name,
			Description = description.NormalizeDescription(),
			FileFormat = fileFormat,
			Cron = cron,
			StartDate = startDate,
			RecipientsJson = recipientsJson,
		};

		reportSchedule.PublishEvent(new ReportScheduleCreatedEvent(reportSchedule.Id, reportSchedule.Name,
			reportTemplate.Id, reportTemplate.Name, reportSchedule.FileFormat, reportSchedule.Cron, reportSchedule.StartDate, reportSchedule.RecipientsJson));

		return reportSchedule;
	}

	/// <summary>
	/// Raw-JSON variant whose schema version comes from the template at creation time.
	/// </summary>
	public static ReportSchedule Create(
		ReportTemplate reportTemplate,
		string parametersJson,
		string name,
		string? description,
		ReportFileFormat fileFormat,
		string cron,
		DateTime startDate,
		string recipientsJson)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(parametersJson);
		ArgumentException.ThrowIfNullOrWhiteSpace(name);
		ArgumentException.ThrowIfNullOrWhiteSpace(recipientsJson);
		EnsureUtc(startDate, nameof(startDate));

		var reportSchedule = new ReportSchedule
		{
			Id = NewId.NextGuid(),
			TemplateId = reportTemplate.Id,
			Template = reportTemplate,
			ParametersJson = parametersJson,
			ParametersSchemaVersion = reportTemplate.ParametersSchemaVersion,
			Name = name,
			Description = description,
			FileFormat = fileFormat,
			Cron = cron,
			StartDate = startDate,
			RecipientsJson = recipientsJson,
		};

		reportSchedule.PublishEvent(new ReportScheduleCreatedEvent(reportSchedule.Id, reportSchedule.Name,
			reportTemplate.Id, reportTemplate.Name, reportSchedule.FileFormat, reportSchedule.Cron, reportSchedule.StartDate, reportSchedule.RecipientsJson));

		return reportSchedule;
	}

	public ReportSchedule Rename(string name)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);
		if (Name == name)
			return this;

		PublishEvent(new ReportScheduleNameChangedEvent(Id, Name, name));

		Name = name;

		return this;
	}

	public ReportSchedule SetDescription(string? description)
	{
		// Normalizing first makes blank input equal a null description, so replacing null with
		// spaces raises no event.
		var normalized = description.NormalizeDescription();
		if (Description == normalized)
			return this;

		PublishEvent(new ReportScheduleDescriptionChangedEvent(Id, Name, Description, normalized));

		Description = normalized;

		return this;
	}

	/// <summary>
	/// The three blocks run independently, so one call can publish up to four events, in this
	/// order: file format, frequency, recipients added, recipients removed.
	/// </summary>
	public ReportSchedule UpdateConfiguration(
		ReportFileFormat fileFormat,
		string cron,
		DateTime startDate,
		string recipientsJson,
		string? addedRecipientsJson = null,
		string? removedRecipientsJson = null)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(cron);
		ArgumentException.ThrowIfNullOrWhiteSpace(recipientsJson);
		EnsureUtc(startDate, nameof(startDate));

		if (fileFormat != FileFormat)
		{
			PublishEvent(new ReportScheduleFileFormatChangedEvent(Id, Name, FileFormat, fileFormat));

			FileFormat = fileFormat;
		}

		// Changing only the start date still raises the frequency event, with the unchanged cron
		// appearing as both old and new.
		if (cron != Cron || startDate != StartDate)
		{
			PublishEvent(new ReportScheduleFrequencyChangedEvent(Id, Name, Cron, cron, StartDate, startDate));

			Cron = cron;
			StartDate = startDate;
		}

		// Change detection is a plain string comparison, so reordered or reformatted recipient
		// JSON counts as a change.
		if (recipientsJson != RecipientsJson)
		{
			// If the JSON changes but both deltas are null, RecipientsJson is updated without any
			// event.
			if (addedRecipientsJson is not null)
			{
				PublishEvent(new ReportScheduleRecipientsAddedEvent(Id, Name, addedRecipientsJson));
			}

			if (removedRecipientsJson is not null)
			{
				PublishEvent(new ReportScheduleRecipientsRemovedEvent(Id, Name, removedRecipientsJson));
			}

			RecipientsJson = recipientsJson;
		}

		return this;
	}

	public ReportSchedule ChangeReportParameterSet(ReportParameterSet reportParameterSet)
	{
		ArgumentNullException.ThrowIfNull(reportParameterSet);

		// Compares only the JSON text, so a set with identical JSON but a newer schema version
		// leaves ParametersSchemaVersion as it was.
		if (ParametersJson == reportParameterSet.ParametersJson)
			return this;

		var oldParametersJson = ParametersJson;

		// State is updated before publishing here, which is why the old JSON is captured first.
		ParametersJson = reportParameterSet.ParametersJson;
		ParametersSchemaVersion = reportParameterSet.ParametersSchemaVersion;

		PublishEvent(new ReportScheduleParameterChangedEvent(Id, Name,
			oldParametersJson, ParametersJson));

		return this;
	}

	public ReportSchedule ChangeReportParameterSet(string parametersJson)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(parametersJson);

		if (ParametersJson == parametersJson)
			return this;

		var oldParametersJson = ParametersJson;

		ParametersJson = parametersJson;
		// Takes the loaded Template's current version, so Template must be populated when this is
		// called.
		ParametersSchemaVersion = Template.ParametersSchemaVersion;

		PublishEvent(new ReportScheduleParameterChangedEvent(Id, Name,
			oldParametersJson, ParametersJson));

		return this;
	}

	public ReportSchedule Delete()
	{
		// A second call neither publishes nor changes anything.
		if (SoftDeleted)
			return this;

		SoftDeleted = true;

		// Reads Template.Name, so the template must be loaded.
		PublishEvent(new ReportScheduleDeletedEvent(Id, Name, Template.Name, CreatedBy));

		return this;
	}

	private static void EnsureUtc(DateTime startDate, string paramName)
	{
		if (startDate.Kind != DateTimeKind.Utc)
			throw new ArgumentException("Start date must be specified as UTC.", paramName);
	}
}
