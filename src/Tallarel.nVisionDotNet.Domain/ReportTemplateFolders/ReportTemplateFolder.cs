/*
 * Models a report template folder held in a space and optionally under a parent folder. The
 * factories assign a MassTransit NewId identifier and publish a created event. Rename and Move
 * publish a change event before they mutate state, and every mutator returns the same instance for
 * chaining. Predefined folders carry a code and ignore renames.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;

public sealed class ReportTemplateFolder : AuditableAggregateRoot<Guid>, ISoftDelete
{
	public string Name { get; private set; } = null!;
	public Guid SpaceId { get; private set; }
	public Guid? ParentId { get; private set; }
	public bool SoftDeleted { get; set; }
	public string? Code { get; private set; }
	public bool IsPredefined { get; private set; }
	public ReportTemplateSpace Space { get; private set; } = null!;
	public ReportTemplateFolder? Parent { get; private set; }
	public User? CreatedByUser { get; private set; }
	public User? UpdatedByUser { get; private set; }

	private ReportTemplateFolder() { }

	public static ReportTemplateFolder Create(string name, Guid spaceId, Guid? parentId = null)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);

		var templateFolder = new ReportTemplateFolder
		{
			Id = NewId.NextGuid(),
			Name = name,
			SpaceId = spaceId,
			ParentId = parentId
		};

		templateFolder.PublishEvent(new ReportTemplateFolderCreatedEvent(templateFolder.Id, templateFolder.Name));

		return templateFolder;
	}

	public static ReportTemplateFolder CreatePredefined(string code, string name, Guid spaceId, Guid? parentId = null)
	{
		// Reuses Create, so name validation and the created event both happen before Code and
		// IsPredefined are set; the code itself is not checked.
		var templateFolder = Create(name, spaceId, parentId);
		templateFolder.Code = code;
		templateFolder.IsPredefined = true;

		return templateFolder;
	}

	public ReportTemplateFolder Rename(string name)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(name);

		// An unchanged name or a predefined folder returns silently with no event, e.g.
		// Rename("Sales") on a folder already named Sales does nothing.
		if (Name == name || IsPredefined) return this;

		// Published before Name is assigned, so the current Name becomes the event's old name.
		PublishEvent(new ReportTemplateFolderNameChangedEvent(Id, Name, name));

		Name = name;
		return this;
	}

	public ReportTemplateFolder Move(Guid spaceId, Guid? parentId = null)
	{
		// Moving to the same space and parent is a no-op and raises no event.
		if (SpaceId == spaceId && ParentId == parentId)
			return this;

		// Only a parent equal to this folder's own Id is rejected here.
		if (parentId == Id)
			throw new ArgumentException("Parent folder cannot refer to itself.", nameof(parentId));

		PublishEvent(new ReportTemplateFolderMovedEvent(Id, Name, SpaceId, spaceId, ParentId, parentId));

		SpaceId = spaceId;
		ParentId = parentId;
		return this;
	}

	/// <summary>
	/// Neither this method nor RestorePredefined publishes an event.
	/// </summary>
	public ReportTemplateFolder MarkAsNotPredefined()
	{
		Code = null;
		IsPredefined = false;
		return this;
	}

	public ReportTemplateFolder RestorePredefined(string code)
	{
		Code = code;
		IsPredefined = true;
		return this;
	}
}
