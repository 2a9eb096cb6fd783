/*
 * Script aggregate that owns a list of numbered versions and the execution results recorded
 * against them. The static factories build a script together with its first draft version, and the
 * version constructor takes its number from VersionSequence. Update either edits an unfrozen
 * version in place or branches a new one. PublishVersion swaps the published version and copies
 * its name and description onto the script, and RunOnDevice freezes the version it runs. Any
 * method touching the published version needs PublishedVersion loaded whenever
 * PublishedVersionNumber has a value. The built-in paths skip editability checks and raise no
 * domain events, while user-facing changes queue one through PublishEvent.
 */
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models;

/// <summary>
/// Once a version is published, Name and Description on the script track that version, while the
/// latest version may hold newer unpublished values; content lives only on versions.
/// </summary>
public class Script : AuditableAggregateRoot<Guid>, ISoftDelete, IVersionedEntity
{
    /// <summary>
    /// Create a customer script.
    /// </summary>
    public static (Script script, ScriptVersion scriptVersion) CreateOwn(
        ScriptCategory category,
        string name,
        string content,
        string? description,
        int createdBy,
        DateTime? createdDate = null)
    {
        // One timestamp is reused for the script and its first version, so both get the same
        // CreatedDate.
        var date = createdDate ?? DateTime.UtcNow;
        var script = new Script(Guid.NewGuid(), category, name, description, ScriptSource.Own, createdBy, oneTimeScript: false, builtinScriptAuthor: null!, createdDate: date);
        // The version constructor increments VersionSequence from 0, so this first version gets
        // Number 1 and starts as an unfrozen Draft.
        var scriptVersion = new ScriptVersion(script, name, description, content, createdBy, date);

        // The version constructor sets its owner but does not add itself to Versions, so the
        // factory adds it here.
        script.Versions.Add(scriptVersion);

        // generate the domain event
        script.PublishEvent(new ScriptCreatedEvent(script.Id)
        {
            VersionNumber = scriptVersion.Number,
            CategoryId = script.CategoryId,
            Name = scriptVersion.Name
        });

        // Nothing is published yet, so PublishedVersionNumber stays null and RunOnDevice without
        // an explicit version throws until PublishVersion is called.
        return (script, scriptVersion);
    }

    /// <summary>
    /// Create a built-in script.
    /// </summary>
    public static (Script script, ScriptVersion scriptVersion) CreateBuiltin(
        Guid bultInId,
        ScriptCategory category,
        string name,
        string content,
        string? description,
        string author,
        ScriptSource source,
        int versionNumber,
        DateTime? createdDate = null)
    {
        var date = createdDate ?? DateTime.UtcNow;
        // Built-in scripts keep the caller-supplied id instead of a new Guid and have no creating
        // user.
        var script = new Script(bultInId, category, name, description, source, createdBy: null, oneTimeScript: false, builtinScriptAuthor: author, createdDate: date);
        var scriptVersion = new ScriptVersion(script, name, description, content, createdBy: null, date);

        script.Versions.Add(scriptVersion);

        // The constructor already raised VersionSequence to 1; it is lifted to the built-in number
        // so later versions continue after it. For example, versionNumber 5 gives sequence 5 and
        // the next new version Number 6, while versionNumber 1 or less leaves it at 1.
        if (versionNumber > script.VersionSequence)
            script.VersionSequence = versionNumber;

        // Replaces the constructor-assigned Number 1 with the built-in number and freezes the
        // version, so a later Update branches a new version instead of editing this one. No
        // ScriptCreatedEvent is raised for built-ins.
        scriptVersion.SetBuiltinVersionNumber(versionNumber);

        return (script, scriptVersion);
    }

    /// <summary>
    /// Create a one-time script.
    /// </summary>
    public static (Script script, ScriptVersion scriptVersion) CreateOneTimeScript(
    ScriptCategory category,
    string name,
    string content,
    int createdBy,
    DateTime? createdDate = null)
    {
        var date = createdDate ?? DateTime.UtcNow;
        // Same as CreateOwn except that OneTimeScript is true and there is no description; the
        // script still starts unpublished.
        var script = new Script(Guid.NewGuid(), category, name, description: null, ScriptSource.Own, createdBy, oneTimeScript: true, builtinScriptAuthor: null!, createdDate: date);
        var scriptVersion = new ScriptVersion(script, name, null, content, createdBy, date);

        script.Versions.Add(scriptVersion);

        script.PublishEvent(new ScriptCreatedEvent(script.Id)
        {
            VersionNumber = scriptVersion.Number,
            CategoryId = script.CategoryId,
            Name = scriptVersion.Name
        });

        return (script, scriptVersion);
    }

    /// <summary>
    /// Update a customer script.
    /// </summary>
    public ScriptVersion? Update(
        ScriptVersion lastVersion,
        ScriptCategory? category,
        string name,
        string description,
        string content,
        int updatedBy,
        DateTime? updatedDate = null)
    {
        // declare update tracking fields here so they can be included in the raised event
        PropertyUpdated<Guid>? categoryIdUpdated = null;
        PropertyUpdated<string>? nameUpdated = null;
        PropertyUpdated<string>? descriptionUpdated = null;
        PropertyUpdated<string>? contentUpdated = null;

        // isDirty means a script-level field changed; needNewVersion means the version's name,
        // description or content differs, which drives the versioning below.
        var isDirty = false;
        var needNewVersion = false;

        var date = updatedDate ?? DateTime.UtcNow;

        // A null category leaves the category unchanged. Category changes are not versioned and
        // skip EnsureEditable, so they are accepted for built-in and demo scripts too.
        if (category != null && CategoryId != category.Id)
        {
            categoryIdUpdated = new PropertyUpdated<Guid>(CategoryId, category.Id);
            isDirty = true;
            Category = category;
            CategoryId = category.Id;
        }

        // Compared against lastVersion rather than the script's Name, because the script keeps the
        // published name. The script's own Name is updated here only while nothing has been
        // published; otherwise it waits for PublishVersion.
        if (name != null && lastVersion.Name != name)
        {
            // Throws BusinessException for BuiltIn or Demo sources, so their name, description and
            // content cannot be changed through this method.
            EnsureEditable();
            nameUpdated = new PropertyUpdated<string>(lastVersion.Name, name);
            needNewVersion = true;
            if (!PublishedVersionNumber.HasValue)
            {
                Name = name;
                isDirty = true;
            }
        }

        if (description != null && lastVersion.Description != description)
        {
            EnsureEditable();
            descriptionUpdated = new PropertyUpdated<string>(lastVersion.Description, description);
            needNewVersion = true;
            if (!PublishedVersionNumber.HasValue)
            {
                Description = description;
                isDirty = true;
            }
        }

        // Content is never stored on the script itself, only on versions, so this step only flags
        // a version change.
        if (content != null && lastVersion.Content != content)
        {
            EnsureEditable();
            contentUpdated = new PropertyUpdated<string>(lastVersion.Content, content);
            needNewVersion = true;
        }

        // When nothing differs, the audit fields stay untouched, no event is raised and the same
        // version is returned.
        if (!isDirty && !needNewVersion)
            return lastVersion;

        UpdatedBy = updatedBy;
        UpdatedDate = date;

        if (needNewVersion)
        {
            // A frozen version (published, obsolete, already executed or carrying a built-in
            // number) is not edited, so a new one is branched. A frozen draft becomes Obsolete; a
            // published one keeps its status until another version is published.
            if (lastVersion.Frozen)
            {
                lastVersion.TouchAndMarkAsObsoleteIfDraft(date);
                // Null arguments fall back to the last version's values. The new Number comes from
                // VersionSequence; for example, a last version 3 with sequence 3 yields version 4.
                var newVersion = new ScriptVersion(this, name ?? lastVersion.Name, description ?? lastVersion.Description, content ?? lastVersion.Content, updatedBy, date);
                Versions.Add(newVersion);
                lastVersion = newVersion;
            }
            else
            {
                // An unfrozen draft is edited in place and keeps its Number; SetContent also
                // recomputes the content hash.
                if (name != null) lastVersion.SetName(name, date);
                if (description != null) lastVersion.SetDescription(description, date);
                if (content != null) lastVersion.SetContent(content, date);
            }
        }

        // Each PropertyUpdated holds the old and new value and stays null for a property that did
        // not change.
        PublishEvent(new ScriptUpdatedEvent(Id)
        {
            CategoryId = categoryIdUpdated,
            Name = nameUpdated,
            Description = descriptionUpdated,
            Content = contentUpdated
        });

        // Returns either the newly branched version or the same instance edited in place, so
        // callers should use this value rather than the one they passed in.
        return lastVersion;
    }

    /// <summary>
    /// Update a built-in script.
    /// </summary>
    public void UpdateBuiltin(
        ScriptVersion? lastVersion,
        string name,
        string description,
        string content,
        int versionNumber,
        string author,
        DateTime? updatedDate = null)
    {
        var date = updatedDate ?? DateTime.UtcNow;
        var isDirty = false;

        // Reapplying a built-in restores a script removed by DeleteBuiltIn.
        if (SoftDeleted)
        {
            SoftDeleted = false;
            isDirty = true;
        }

        // Unlike Update, the script-level Name and Description are overwritten directly, whether
        // or not a version is published.
        if (Name != name)
        {
            Name = name;
            isDirty = true;
        }

        if (Description != description)
        {
            Description = description;
            isDirty = true;
        }

        if (BuiltinScriptAuthor != author)
        {
            BuiltinScriptAuthor = author;
            isDirty = true;
        }

        // need new version if content changed, the version number the builtin script auto-updater calculated
        // differs from the number of the last version, or the existing version is obsolete
        if (lastVersion?.Content != content || lastVersion?.Number != versionNumber || lastVersion.Status == ScriptVersionStatus.Obsolete)
        {
            // When lastVersion is null, the version-number comparison above is always true,
            // because null differs from any int, so the Status access is never reached with a null
            // reference.
            if (lastVersion == null)
            {
                // first time appliance, create new version
                var scriptVersion = new ScriptVersion(this, name, description, content, createdBy: null, date);
                // The built-in number replaces the constructor-assigned one and freezes the
                // version; VersionSequence keeps the value the constructor gave it.
                scriptVersion.SetBuiltinVersionNumber(versionNumber);
                Versions.Add(scriptVersion);
            }
            else
            {
                // update existing version
                lastVersion.SetContent(content, date);
                // The existing version is rewritten in place even when frozen, since the Set
                // methods do not check Frozen. MarkAsDraft resets only Status, so Frozen and
                // Number stay as they were.
                lastVersion.SetName(name, date);
                lastVersion.SetDescription(description, date);
                lastVersion.MarkAsDraft();
            }

            isDirty = true;
        }

        // update  UpdatedDate if any changes were made
        if (isDirty)
            UpdatedDate = date;
    }

    /// <summary>
    /// Publish a new version of the script.
    /// Marks the published version as obsolete if it exists, and sets the new version as published.
    /// </summary>
    public void PublishVersion(ScriptVersion scriptVersion,
        int publishedByUserId,
        DateTime? publishedDate = null)
    {
        // Captured before the fields are overwritten so the event can report it; it is null on the
        // first publish.
        var previousPublishedVersionNumber = PublishedVersionNumber;

        // mark previous published version as obsolete
        if (PublishedVersionNumber.HasValue)
        {
            // Precondition: the PublishedVersion navigation must be loaded whenever a number is
            // set. Throwing here leaves the aggregate unchanged.
            if (PublishedVersion == null)
                throw new InvalidOperationException("Published version is not loaded.");

            // Marking a version Obsolete also freezes it. Republishing the current version passes
            // through Obsolete but ends as Published again below.
            PublishedVersion.MarkAsObsolete();
        }

        var date = publishedDate ?? DateTime.UtcNow;

        // mark the new version as published
        scriptVersion.MarkAsPublished(publishedByUserId, date);

        // update aggregate state
        PublishedVersionNumber = scriptVersion.Number;
        PublishedVersion = scriptVersion;
        // The script's Name and Description follow the published version, which is why Update
        // leaves them alone once a version is published.
        Name = scriptVersion.Name;
        Description = scriptVersion.Description;

        PublishEvent(new ScriptVersionPublishedEvent(Id)
        {
            VersionNumber = scriptVersion.Number,
            PreviousPublishedVersionNumber = previousPublishedVersionNumber,
            PublishedByUserId = publishedByUserId,
            PublishedDate = scriptVersion.PublishedDate ?? DateTime.UtcNow
        });
    }

    /// <summary>
    ///  Publish a new version of the built-in script during appliance.
    /// </summary>
    public void PublishBuiltinVersion(ScriptVersion scriptVersion,
        DateTime? publishedDate = null)
    {
        // Same steps as PublishVersion, except that PublishedBy is null and no event is raised.
        var previousPublishedVersionNumber = PublishedVersionNumber;

        // mark previous published version as obsolete
        if (PublishedVersionNumber.HasValue)
        {
            if (PublishedVersion == null)
                throw new InvalidOperationException("Published version is not loaded.");

            PublishedVersion.MarkAsObsolete();
        }

        var date = publishedDate ?? DateTime.UtcNow;

        // mark the new version as published
        scriptVersion.MarkAsPublished(null, date);

        // update aggregate state
        PublishedVersionNumber = scriptVersion.Number;
        PublishedVersion = scriptVersion;
        Name = scriptVersion.Name;
        Description = scriptVersion.Description;
    }

    public ScriptExecutionResult RunOnDevice(int deviceId, int? userId, DateTime? startedDate, Guid executionGroupId)
    {
        // Two separate checks distinguish a script that was never published from one whose
        // published version was not loaded.
        if (!PublishedVersionNumber.HasValue)
            throw new InvalidOperationException("Cannot run script without published version.");

        if (PublishedVersion == null)
            throw new InvalidOperationException("Published version is not loaded.");

        // Runs the published version and keeps the result visible in lists.
        return RunOnDevice(deviceId, userId, startedDate, PublishedVersion, executionGroupId, false);
    }

    public ScriptExecutionResult RunOnDevice(int deviceId, int? userId, DateTime? startedDate, ScriptVersion scriptVersion, Guid executionGroupId, bool hideFromList)
    {
        var date = startedDate ?? DateTime.UtcNow;

        var executionResult = ScriptExecutionResult.Create(scriptVersion, deviceId, userId, date, executionGroupId, hideFromList);

        ExecutionResults.Add(executionResult);

        // The first execution freezes the version and touches the script's UpdatedDate, so later
        // edits through Update branch a new version rather than changing code that has already
        // run.
        if (!scriptVersion.Frozen)
        {
            Touch(date);
            scriptVersion.Freeze();
        }

        PublishEvent(new Domain.Models.Executions.Events.ScriptExecutionStartedEvent(Id)
        {
            ScriptExecutionResultId = executionResult.Id,
            ScriptId = executionResult.ScriptId,
            ScriptVersionNumber = executionResult.ScriptVersionNumber,
            DeviceId = executionResult.DeviceId,
            UserId = userId,
            StartedDate = date
        });

        return executionResult;
    }

    public void SaveExecutionResult(ScriptExecutionResult executionResult, ScriptResultExecutionStatus? status, DateTime? finishedDate)
    {
        // Only Pending or Running results accept a result, so a finished execution cannot be
        // overwritten.
        if (executionResult.Status != ScriptExecutionStatus.Pending && executionResult.Status != ScriptExecutionStatus.Running)
            throw new InvalidOperationException("Only execution results with Pending or Running status can be updated.");

        executionResult.SaveResult(status, finishedDate);

        // The event's UserId comes from the execution's creator, not from whoever saves the
        // result.
        PublishEvent(new Domain.Models.Executions.Events.ScriptExecutionResultSavedEvent(Id)
        {
            ScriptExecutionResultId = executionResult.Id,
            ScriptId = executionResult.ScriptId,
            VersionNumber = executionResult.ScriptVersionNumber,
            DeviceId = executionResult.DeviceId,
            FinishedDate = finishedDate,
            UserId = executionResult.CreatedBy,
            Status = executionResult.Status
        });
    }

    public void Delete(int updatedBy, DateTime? updatedDate = null)
    {
        // The editability check comes first, so BuiltIn and Demo scripts throw even when already
        // deleted. For other scripts, a repeat call returns without raising a second event.
        EnsureEditable();

        if (SoftDeleted)
            return;

        SoftDeleted = true;

        UpdatedBy = updatedBy;
        UpdatedDate = updatedDate ?? DateTime.UtcNow;

        PublishEvent(new ScriptDeletedEvent(Id));
    }

    public void DeleteBuiltIn(DateTime? updatedDate = null)
    {
        // Performs no editability check, sets no UpdatedBy and raises no event; UpdateBuiltin
        // clears the flag again.
        if (SoftDeleted)
            return;

        SoftDeleted = true;

        UpdatedDate = updatedDate ?? DateTime.UtcNow;
    }

    public bool IsEditable()
    {
        // Every source other than BuiltIn and Demo counts as editable, including Own.
        return Source is not ScriptSource.BuiltIn
                  and not ScriptSource.Demo;
    }

    private void EnsureEditable()
    {
        if (!IsEditable())
            throw new BusinessException($"Cannot modify a script with source '{Source}'.");
    }

    private void Touch(DateTime? updatedDate = null)
    {
        UpdatedDate = updatedDate ?? DateTime.UtcNow;
    }

    private Script(
        Guid id,
        ScriptCategory category,
        string name,
        string? description,
        ScriptSource source,
        int? createdBy,
        bool oneTimeScript,
        string builtinScriptAuthor,
        DateTime? createdDate = null)
    {
        Id = id;
        // Starts at 0 so the first version constructed gets Number 1.
        VersionSequence = 0;
        Category = category;
        CategoryId = category.Id;
        Name = name;
        Description = description;
        Source = source;
        BuiltinScriptAuthor = builtinScriptAuthor;
        OneTimeScript = oneTimeScript;
        SoftDeleted = false;
        CreatedBy = createdBy;
        CreatedDate = createdDate ?? DateTime.UtcNow;
    }

    // For EF Core
    private Script()
    {
    }

    public Guid CategoryId { get; private set; }

    /// <summary>
    /// Null until the first publish. Update copies name and description to the script only while it
    /// is null, and the first RunOnDevice overload requires it.
    /// </summary>
    public int? PublishedVersionNumber { get; private set; }

    /// <summary>
    /// The setter is internal so the ScriptVersion constructor can increment it; CreateBuiltin may
    /// raise it further.
    /// </summary>
    public int VersionSequence { get; internal set; }     // max version number ever assigned

    public string Name { get; private set; }

    public string? Description { get; private set; }

    public ScriptSource Source { get; private set; }

    /// <summary>
    /// Set only by CreateOneTimeScript; nothing in this class behaves differently for it.
    /// </summary>
    public bool OneTimeScript { get; private set; }

    /// <summary>
    /// Author name of a built-in script.
    /// </summary>
    public string? BuiltinScriptAuthor { get; private set; }

    public bool SoftDeleted { get; private set; }

    // navigation properties

    public ICollection<ScriptVersion> Versions { get; private set; } = [];

    public ScriptCategory Category { get; private set; }

    public ICollection<ScriptExecutionResult> ExecutionResults { get; private set; } = [];
    /// <summary>
    /// Must be loaded with the aggregate whenever PublishedVersionNumber has a value, or
    /// PublishVersion, PublishBuiltinVersion and RunOnDevice throw.
    /// </summary>
    public ScriptVersion? PublishedVersion { get; private set; }

    public uint Version { get; private set; }
}
