/*
 * Declares removal of a priority by its Guid.
 */
using System;

namespace Tallarel.Helpdesk.Application.Priorities
{
    public interface IPriorityRemovalService
    {
		void RemovePriority(Guid priorityId);
    }
}
