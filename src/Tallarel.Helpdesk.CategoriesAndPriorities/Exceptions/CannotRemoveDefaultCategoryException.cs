/*
 * Thrown by CategoryRepository.Delete when the target category is the default.
 */
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions
{
    public class CannotRemoveDefaultCategoryException : ArgumentExceptions
    {
    }
}
