/*
 * Exception type for refusing to remove the default priority; it declares no members.
 */
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions
{
    public class CannotRemoveDefaultPriorityException : ArgumentExceptions
    {
    }
}
