/*
 * Exception type for a missing default priority; it adds nothing to Exception.
 */
using System;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions
{
    public class DefaultPriorityDoesNotExistException : Exception{
        
    }
}
