/*
 * Models a script category aggregate that tracks its name, default flag, one-time-scripts flag and
 * soft deletion, with audit stamps written by Touch or set directly. Factories go through the
 * private constructor; only Create publishes a created event, while the anonymous factories leave
 * CreatedBy null and publish nothing. Update and Delete guard the default flag: neither can clear
 * it or remove a default category, so clearing goes through UnsetDefault. Events come only from
 * Create, from Update when something changed, and from Delete.
 */
using System;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;

public class ScriptCategory : AuditableAggregateRoot<Guid>, ISoftDelete, IVersionedEntity
{
    /// <summary>
    /// Each call makes a fresh Guid, starts every flag at false, and sets Scripts to an empty
    /// collection, so IsScriptsInitialized is true for new categories.
    /// </summary>
    private ScriptCategory(string name, int? createdBy, DateTime createdDate)
    {
        Id = Guid.NewGuid();
        CreatedBy = createdBy;
        CreatedDate = createdDate;
        Name = name;
        IsDefault = false;
        OneTimeScripts = false;
        SoftDeleted = false;
        Scripts = [];
    }

    // Required by EF Core
    private ScriptCategory() { }

    public string Name { get; private set; }

    public bool IsDefault { get; private set; }

    public bool OneTimeScripts { get; private set; }

    public bool SoftDeleted { get; private set; }

    public ICollection<Script>? Scripts { get; private set; }

    public User? CreatedByUser { get; private set; }

    public User? UpdatedByUser { get; private set; }

    /// <summary>
    /// Null means the collection was never set, as after the parameterless constructor; Delete then
    /// skips its active-script check.
    /// </summary>
    public bool IsScriptsInitialized() => Scripts is not null;
    public uint Version { get; private set; }

    public static ScriptCategory Create(string name, int createdBy, DateTime? createdDate = null)
    {
        // The event is built after construction so it carries the generated Id and the name as
        // stored.
        var category = new ScriptCategory(name, createdBy, createdDate ?? DateTime.UtcNow);
        category.PublishEvent(new ScriptCategoryCreatedEvent(category.Id, category.Name));
        return category;
    }

    public static ScriptCategory CreateAnonymously(string name, DateTime? createdDate = null)
    {
        // No event is published, and CreatedBy stays null.
        return new ScriptCategory(name, null, createdDate ?? DateTime.UtcNow);
    }

    public static ScriptCategory CreateOneTimeScriptsCategory(string name, DateTime? createdDate = null)
    {
        var category = CreateAnonymously(name, createdDate);
        category.OneTimeScripts = true;
        return category;
    }

    /// <summary>
    /// True only when currently default and the argument is explicitly false: IsDefault true with
    /// false gives true, with null gives false, because null means leave unchanged.
    /// </summary>
    public bool IsUnsettingDefault(bool? isDefault) => IsDefault && isDefault is false;

    public void Update(string? name, bool? isDefault, int updatedBy, DateTime? updatedDate = null)
    {
        // Checked before any field changes, so a rejected call leaves Name as it was even if a new
        // name was passed.
        if (IsUnsettingDefault(isDefault))
        {
            throw new BusinessException("Cannot unset the default flag on a default category. Set another category as default instead.");
        }

        PropertyUpdated<string>? nameUpdated = null;
        PropertyUpdated<bool>? isDefaultUpdated = null;
        var hasChanges = false;

        // A null name keeps the current one, and an equal name records no update.
        if (name is not null && Name != name)
        {
            nameUpdated = new PropertyUpdated<string>(Name, name);
            Name = name;
            hasChanges = true;
        }

        if (isDefault is not null && IsDefault != isDefault.Value)
        {
            isDefaultUpdated = new PropertyUpdated<bool>(IsDefault, isDefault.Value);
            IsDefault = isDefault.Value;
            hasChanges = true;
        }

        // Returns before Touch, so a no-op leaves audit fields alone and publishes nothing. For
        // example, with Name "Ops" and IsDefault false, Update("Ops", true, 7) records only
        // IsDefault false→true, and the event's Name stays null.
        if (!hasChanges)
        {
            return;
        }

        Touch(updatedBy, updatedDate);
        PublishEvent(new ScriptCategoryUpdatedEvent(Id) { Name = nameUpdated, IsDefault = isDefaultUpdated });
    }

    /// <summary>
    /// Stamps the entity with the latest updater and timestamp without modifying any property.
    /// Used by application-level operations like creating or updating a script in this category.
    /// </summary>
    public void Touch(int updatedBy, DateTime? updatedDate = null)
    {
        // Writes only the audit fields and publishes no event.
        UpdatedBy = updatedBy;
        UpdatedDate = updatedDate ?? DateTime.UtcNow;
    }

    /// <summary>
    /// Clears the default flag without committing the save: the caller persists the entity
    /// through whatever pipeline fits (external context, UoW save, etc).
    /// </summary>
    public void UnsetDefault(int updatedBy, DateTime? updatedDate = null)
    {
        // A non-default category is left untouched, audit fields included; unlike Update, no event
        // is published either way.
        if (!IsDefault)
        {
            return;
        }

        IsDefault = false;
        UpdatedBy = updatedBy;
        UpdatedDate = updatedDate ?? DateTime.UtcNow;
    }

    public void Delete(int updatedBy, DateTime? updatedDate = null)
    {
        // A repeated delete returns early, with no second event and no audit change.
        if (SoftDeleted)
        {
            return;
        }

        if (IsDefault)
        {
            throw new BusinessException("Cannot delete a default category.");
        }

        // Only loaded scripts are inspected; a loaded collection whose scripts are all soft
        // deleted passes.
        if (IsScriptsInitialized() && Scripts!.Any(s => !s.SoftDeleted))
        {
            throw new BusinessException("Cannot delete a category that contains active scripts.");
        }

        SoftDeleted = true;
        UpdatedBy = updatedBy;
        UpdatedDate = updatedDate ?? DateTime.UtcNow;
        PublishEvent(new ScriptCategoryDeletedEvent(Id));
    }

    public void Restore()
    {
        // Clears the flag without an audit stamp or event.
        SoftDeleted = false;
    }

    public void SetAsDefault()
    {
        // Sets the flag without an audit stamp or event, and without looking at any other
        // category.
        IsDefault = true;
    }
}
