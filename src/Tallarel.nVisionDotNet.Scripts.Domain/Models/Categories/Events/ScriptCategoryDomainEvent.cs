/*
 * Base for script category events; it passes the category id and the literal type name
 * "ScriptCategory" to DomainEvent<Guid>.
 */
using System;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;

public abstract class ScriptCategoryDomainEvent : DomainEvent<Guid>
{
    protected ScriptCategoryDomainEvent() : base()
    {
    }

    protected ScriptCategoryDomainEvent(Guid scriptCategoryId) : base(scriptCategoryId, nameof(ScriptCategory))
    {
    }
}
