/*
 * Request carrying the category ids to look up; the constructor keeps the caller's array
 * reference.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;

using System;

public class CategoryById : IRequest
{
    public readonly Guid[] CategoryIds;

    public CategoryById(Guid[] categoryIds)
    {
        this.CategoryIds = categoryIds;
    }
}
