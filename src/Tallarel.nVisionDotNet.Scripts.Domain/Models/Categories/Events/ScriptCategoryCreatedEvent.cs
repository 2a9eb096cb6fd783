/*
 * Event data for a newly created script category: the id goes to the shared category event base,
 * and the name is stored here.
 */
using System;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;

public class ScriptCategoryCreatedEvent : ScriptCategoryDomainEvent
{
    protected ScriptCategoryCreatedEvent() : base()
    {
    }

    public ScriptCategoryCreatedEvent(Guid scriptCategoryId, string name) : base(scriptCategoryId)
    {
        Name = name;
    }

    /// <summary>
    /// Name of the script category
    /// </summary>
    public string Name { get; init; }
}
