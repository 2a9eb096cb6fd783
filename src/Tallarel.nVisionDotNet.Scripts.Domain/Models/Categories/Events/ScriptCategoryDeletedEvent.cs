/*
 * Event for a deleted script category; it carries only the category id, which is handed to the
 * shared base.
 */
using System;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;

public class ScriptCategoryDeletedEvent : ScriptCategoryDomainEvent
{
    protected ScriptCategoryDeletedEvent() : base()
    {
    }

    public ScriptCategoryDeletedEvent(Guid scriptCategoryId) : base(scriptCategoryId)
    {
    }
}
