/*
 * Thrown by CategoryRepository.Delete when no category is flagged as default.
 */
using System;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions
{
    public class DefaultCategoryDoesNotExistException : Exception
    {
        
    }
}
