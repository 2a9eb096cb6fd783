/*
 * Aggregate holding a named set of report parameters as JSON for one template, stamped with the
 * template's parameters schema version when the JSON was stored. Rename and UpdateParameters
 * return early without publishing when nothing changes, and they publish their event before
 * overwriting state. Every method returns the instance for chaining.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportParameterSets;

public sealed class ReportParameterSet : AuditableAggregateRoot<Guid>
{
	public Guid TemplateId { get; private set; }
	public string Name { get; private set; } = null!;
	public string ParametersJson { get; private set; } = null!;
	public int ParametersSchemaVersion { get; private set; }

	public ReportTemplate Template { get; private set; } = null!;
	public User? CreatedByUser { get; private set; }
	public User? UpdatedByUser { get; private set; }

	private ReportParameterSet()
	{
	}

	/// <summary>
	/// Copies the template's current schema version. The template is dereferenced without a null
	/// check.
	/// </summary>
	public static ReportParameterSet Create(
		ReportTemplate template,
		string name,
		string parametersJson)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);
		ArgumentException.ThrowIfNullOrWhiteSpace(parametersJson);

		var reportParameterSet = new ReportParameterSet
		{
			Id = NewId.NextGuid(),
			TemplateId = template.Id,
			Template = template,
			Name = name,
			ParametersJson = parametersJson,
			ParametersSchemaVersion = template.ParametersSchemaVersion
		};

		reportParameterSet.PublishEvent(new ReportParameterSetCreatedEvent(reportParameterSet.Id,
			reportParameterSet.Name, template.Id));

		return reportParameterSet;
	}

	public ReportParameterSet Rename(string name)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);
		if (Name == name)
			return this;

		// Built while Name still holds the old value, which becomes the event's OldName.
		PublishEvent(new ReportParameterSetNameChangedEvent(Id, Name, name));

		Name = name;

		return this;
	}

	public ReportParameterSet UpdateParameters(string parametersJson)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(parametersJson);

		if (ParametersJson == parametersJson)
			return this;

		PublishEvent(new ReportParameterSetParametersChangedEvent(Id, Name));

		ParametersJson = parametersJson;
		// Re-stamps the version from the loaded Template, which must be populated for this call to
		// succeed.
		ParametersSchemaVersion = Template.ParametersSchemaVersion;

		return this;
	}

	/// <summary>
	/// Only publishes an event and changes no state, so repeated calls publish repeated events.
	/// </summary>
	public ReportParameterSet Delete()
	{
		PublishEvent(new ReportParameterSetDeletedEvent(Id, Name));

		return this;
	}
}
