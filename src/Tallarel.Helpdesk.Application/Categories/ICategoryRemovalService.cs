/*
 * Declares removal of a single category, identified by its Guid.
 */
using System;

namespace Tallarel.Helpdesk.Application.Categories
{
    public interface ICategoryRemovalService
    {
        void RemoveCategory(Guid categoryId);
    }
}
