using System;
using Tallarel.nVisionDotNet.Common.Domain.Updates;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;

/// <summary>
/// Each property is null when that value did not change; at least one is set.
/// </summary>
public class ScriptCategoryUpdatedEvent : ScriptCategoryDomainEvent
{
    protected ScriptCategoryUpdatedEvent() : base()
    {
    }

    public ScriptCategoryUpdatedEvent(Guid scriptCategoryId) : base(scriptCategoryId)
    {
    }

    /// <summary>
    /// Update of the Name value
    /// </summary>
    public required PropertyUpdated<string>? Name { get; init; }

    /// <summary>
    /// Update of the IsDefault value
    /// </summary>
    public required PropertyUpdated<bool>? IsDefault { get; init; }
}
