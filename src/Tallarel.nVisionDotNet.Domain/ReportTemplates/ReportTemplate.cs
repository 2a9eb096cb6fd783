using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.Extensions;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates;

/// <summary>
/// Aggregate for a report template; predefined ones are locked against rename, move, layout edits
/// and Delete.
/// </summary>
public sealed class ReportTemplate : AuditableAggregateRoot<Guid>, ISoftDelete
{
    public string Url { get; private set; }
    public string Name { get; private set; }
    public byte[] LayoutData { get; private set; }
    public Guid FolderId { get; private set; }
    public string Description { get; private set; }
    public bool IsPredefined { get; private set; }
    public PredefinedSpaceType? PredefinedSpaceType { get; private set; }
    public bool SoftDeleted { get; private set; }
    public bool IsActive { get; private set; } = true;

    /// <summary>
    /// Version of the custom parameters schema (the set of custom parameters defined in the Report Template Layout/Definition).
    /// Initialized to 1 for every Report Template.
    /// Incremented whenever the custom parameters schema changes — i.e. a new Version is created whose ReportLayout differs in
    /// its custom parameter definitions (ParametersSchemaChanged == true). Layout-only edits create a new version
    /// without bumping this number.
    /// </summary>
    public int ParametersSchemaVersion { get; private set; } = 1;

    /// <summary>
    /// Version is 1-based.
    /// Each layout change (SetLayout) creates a new version.
    /// </summary>
    public IReadOnlyCollection<ReportTemplateVersion> Versions => _versions;

    // Navigation property
    public ReportTemplateFolder Folder { get; private set; }
    public User CreatedByUser { get; private set; }
    public User UpdatedByUser { get; private set; }

    /// <summary>
    /// Append-only; the first entry is added by Create as number 1.
    /// </summary>
    private readonly List<ReportTemplateVersion> _versions = [];

    private ReportTemplate()
    {
    }

    /// <summary>
    /// Creates a custom template that is active and raises ReportTemplateCreatedEvent.
    /// </summary>
    public static ReportTemplate Create(string url, string name, byte[] layoutData, Guid folderId, string description)
    {
        return Create(url, name, layoutData, folderId, description, isPredefined: false);
    }

    /// <summary>
    /// Predefined templates start inactive and raise no created event, as license synchronization
    /// creates them rather than a user.
    /// </summary>
    public static ReportTemplate CreatePredefined(string url, string name, byte[] layoutData, Guid folderId, string description, PredefinedSpaceType predefinedSpaceType)
    {
        var predefinedRt = Create(url, name, layoutData, folderId, description, isPredefined: true);
        predefinedRt.PredefinedSpaceType = predefinedSpaceType;
        predefinedRt.IsActive = false;
        return predefinedRt;
    }

    private static ReportTemplate Create(string url, string name, byte[] layoutData, Guid folderId, string description, bool isPredefined)
    {
        // Url and name must be non-blank and layoutData non-null; otherwise an ArgumentException
        // is thrown before anything is built.
        ArgumentException.ThrowIfNullOrWhiteSpace(url, nameof(url));
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));
        ArgumentNullException.ThrowIfNull(layoutData, nameof(layoutData));

        var reportTemplate = new ReportTemplate
        {
            Id = NewId.NextGuid(),
            Url = url,
            Name = name,
            LayoutData = layoutData,
            FolderId = folderId,
            Description = description.NormalizeDescription(),
            IsPredefined = isPredefined
        };

        // The initial layout is stored as version 1, so Versions is never empty after creation.
        reportTemplate._versions.Add(new ReportTemplateVersion(reportTemplate.Id, 1, layoutData));

        if (!isPredefined)
            reportTemplate.PublishEvent(new ReportTemplateCreatedEvent(reportTemplate.Id, reportTemplate.Name, reportTemplate.Url));

        return reportTemplate;
    }

    /// <summary>
    /// Appends a new version, updates LayoutData, and raises ReportTemplateLayoutChangedEvent.
    /// No-op if the layout is unchanged (byte-identical) or the Report Template is predefined.
    ///
    /// <paramref name="parametersSchemaChange"/> must be <c>true</c> when the new Version's ReportLayout changes the set
    /// of custom parameters defined in the Report Template Layout/Definition (the custom parameters schema). When <c>true</c>,
    /// <c>ParametersSchemaVersion</c> is incremented. When <c>false</c> only a new Version is appended. Callers are
    /// responsible for computing this by comparing the current layout with the new layout (ignoring version numbers).
    /// </summary>
    public ReportTemplate SetLayout(byte[] layoutData, int versionNumber, bool parametersSchemaChange)
    {
        ArgumentNullException.ThrowIfNull(layoutData, nameof(layoutData));

        if (IsPredefined)
            return this;

        // Byte-wise comparison: an identical layout adds no version and raises no event, even when
        // a different versionNumber is passed.
        if (LayoutData.SequenceEqual(layoutData))
            return this;

        // versionNumber comes from the caller and is not checked here against existing numbers, so
        // callers must supply the next unused number.
        PublishEvent(new ReportTemplateLayoutChangedEvent(Id, Name, Url, versionNumber));
        _versions.Add(new ReportTemplateVersion(Id, versionNumber, layoutData));
        LayoutData = layoutData;

        // Only schema-affecting edits bump this, e.g. 1 becomes 2; a layout-only edit keeps 1.
        if (parametersSchemaChange)
            ParametersSchemaVersion++;

        return this;
    }

    /// <summary>
    /// Updates Name and raises ReportTemplateNameChangedEvent if the name changes.
    /// No-op if the Report Template is predefined.
    /// </summary>
    public ReportTemplate Rename(string name)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));

        // Comparison is ordinal and case-sensitive, so "Sales" to "sales" counts as a rename.
        if (IsPredefined || Name == name)
            return this;

        // The event is raised before Name changes so it can carry the old name.
        PublishEvent(new ReportTemplateNameChangedEvent(Id, Name, name));
        Name = name;
        return this;
    }

    /// <summary>
    /// Moves the report template to another folder (updates FolderId).
    /// No-op if the Report Template is predefined or the folder is unchanged.
    /// </summary>
    public ReportTemplate Move(ReportTemplateFolder folder)
    {
        ArgumentNullException.ThrowIfNull(folder, nameof(folder));

        if (IsPredefined || FolderId == folder.Id)
            return this;

        // Raised before FolderId changes so it can carry the old folder id; the old folder name is
        // left for later enrichment.
        PublishEvent(new ReportTemplateMovedEvent(Id, Name, FolderId, folder.Id, folder.Name));
        FolderId = folder.Id;
        return this;
    }

    /// <summary>
    /// Updates Description and raises ReportTemplateDescriptionChangedEvent if the (normalized) description changes.
    /// </summary>
    public ReportTemplate SetDescription(string? description)
    {
        // Normalized before comparing so that inputs which normalize alike do not count as a
        // change.
        var newDescription = description.NormalizeDescription();

        // Unlike Rename, predefined templates are not excluded here.
        if (Description == newDescription)
            return this;

        PublishEvent(new ReportTemplateDescriptionChangedEvent(Id, Name, Description, newDescription));
        Description = newDescription;
        return this;
    }

    /// <summary>
    /// License-driven synchronization of a predefined Report Template. Sets Name, Description, FolderId,
    /// LayoutData and PredefinedSpaceType, marks it predefined and clears SoftDeleted.
    /// A new Version is appended only when the layout changes.
    /// A ReportTemplateRestoredEvent is raised when the Report Template is not yet predefined or when it
    /// is currently soft-deleted. No-op when it is already predefined, not soft-deleted, and both layout and folder are unchanged.
    /// </summary>
    public ReportTemplate RestorePredefined(string name, string description, byte[] layoutData, int versionNumber,
        PredefinedSpaceType predefinedSpaceType, ReportTemplateFolder folder)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));
        ArgumentNullException.ThrowIfNull(layoutData, nameof(layoutData));
        ArgumentNullException.ThrowIfNull(folder, nameof(folder));

        // Compared against the current layout, so the same layout pushed again adds no version.
        var layoutChanged = !LayoutData.SequenceEqual(layoutData);
        // The event reports a version number only when this call appends a new version, else null.
        int? restoredVersionNumber = layoutChanged ? versionNumber : null; // only when a new version stores the layout

        // Predefined, not soft-deleted and unchanged
        if (IsPredefined && !SoftDeleted && !layoutChanged && FolderId == folder.Id)
            return this;

        // The event records the pre-restore name, description, IsPredefined and SoftDeleted, so it
        // must be raised before those fields are overwritten below.
        if (!IsPredefined || SoftDeleted)
        {
            PublishEvent(new ReportTemplateRestoredEvent(Id, Url, restoredVersionNumber,
                Name, name, Description, description, IsPredefined, SoftDeleted));
        }

        if (layoutChanged)
        {
            _versions.Add(new ReportTemplateVersion(Id, versionNumber, layoutData));
            LayoutData = layoutData;
        }

        // Name and description are overwritten without events; only the restored event above
        // records them.
        Name = name;
        Description = description.NormalizeDescription();
        FolderId = folder.Id;
        IsPredefined = true;
        PredefinedSpaceType = predefinedSpaceType;
        SoftDeleted = false;
        return this;
    }

    /// <summary>
    /// Turns the Report Template into a custom, active one that is no longer mapped to its predefined counterpart.
    /// </summary>
    public ReportTemplate MarkAsNotPredefined()
    {
        // Replace the Template URL with a new Guid, to dissociate the customer instance from the predefined instance,
        // so the customer copy is no longer mapped to the predefined counterpart.
        Url = Guid.NewGuid().ToString("N");
        // The template then becomes editable through Rename, Move, SetLayout and Delete.
        IsPredefined = false;   // customer instance, unlocked
        PredefinedSpaceType = null;
        IsActive = true;     // no longer calendar/license dependent
        return this;
    }

    /// <summary>
    /// Predefined Report Templates are never deactivated; always throws to reject such calls.
    /// </summary>
    public ReportTemplate Deactivate()
    {
        throw new NotSupportedException("Deactivating a predefined report template is not supported - once activated based on a held license, it stays active permanently (historical data access).");
    }

    /// <summary>
    /// Soft delete. No-op if the Report Template is predefined or already soft-deleted.
    /// </summary>
    public ReportTemplate Delete()
    {
        // Predefined templates can only be soft-removed through SoftDeleteUnlicensedLegacy.
        if (IsPredefined || SoftDeleted)
            return this;

        SoftDeleted = true;
        PublishEvent(new ReportTemplateDeletedEvent(Id, Name, Url));
        return this;
    }

    /// <summary>
    /// Soft-removes an unlicensed predefined Report Template during license-driven reconciliation.
    ///
    /// Unlike <see cref="Delete"/>, it also applies to predefined templates and deliberately does NOT raise the
    /// <see cref="ReportTemplateDeletedEvent"/> Domain Event.
    ///
    /// Returns unchanged when already soft-deleted.
    /// </summary>
    public ReportTemplate SoftDeleteUnlicensedLegacy()
    {
        // Also runs on predefined templates; RestorePredefined clears the flag again.
        if (SoftDeleted)
            return this;

        SoftDeleted = true;
        return this;
    }
}
