/*
 * Exceptions for priority rules. PriorityRepository.Delete throws
 * CannotRemoveDefaultPriorityException when asked to delete the default priority.
 */
using System;
using Tallarel.nVision.Web.Exceptions;
using Priority=Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.Priorities.Exceptions
{
    public class CannotRemoveDefaultPriorityException : ArgumentExceptions
    {
        public CannotRemoveDefaultPriorityException() : base(ExceptionType.Undefined)
        {
        }
    }

    public class DefaultPriorityDoesNotExistException : Exception
    {
    }
}
