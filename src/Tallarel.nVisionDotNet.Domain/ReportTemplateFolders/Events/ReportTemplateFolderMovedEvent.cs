/*
 * Records a report template folder moving between spaces or parent folders, keeping both the old
 * and the new space id and parent id.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;

public class ReportTemplateFolderMovedEvent : ReportingDomainEvent
{
	public Guid OldSpaceId { get; init; }

	public Guid NewSpaceId { get; init; }

	public Guid? OldParentId { get; init; } = null!;

	public Guid? NewParentId { get; init; } = null!;

	/// <summary>
	/// The constructor fills only the ids; these name properties have public setters and keep their
	/// initializers until they are assigned after construction.
	/// </summary>
	public string OldSpaceName { get; set; } = null!;

	public string NewSpaceName { get; set; } = null!;

	public string? OldParentName { get; set; } = null!;

	public string? NewParentName { get; set; } = null!;

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateFolderMovedEvent() { }

	/// <summary>
	/// A null parent id means the folder had, or gets, no parent folder on that side of the move.
	/// </summary>
	public ReportTemplateFolderMovedEvent(Guid id, string name, Guid oldSpaceId, Guid newSpaceId, Guid? oldParentId, Guid? newParentId)
	 : base(EntityType.ReportTemplateFolder, EventName.ReportTemplateFolderMoved, id, name)
	{
		OldSpaceId = oldSpaceId;
		NewSpaceId = newSpaceId;
		OldParentId = oldParentId;
		NewParentId = newParentId;
	}
}
