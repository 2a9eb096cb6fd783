/*
 * Bare Exception subclass that adds no members or constructors of its own.
 */
using System;

namespace Tallarel.Helpdesk.Categories.Exceptions
{
    public class DefaultCategoryDoesNotExistException : Exception
    {
    }
}
