/*
 * Declares reordering of priorities: moving one after a target priority, or to the first position.
 */
using System;

namespace Tallarel.Helpdesk.Application.Priorities
{
	public interface IPriorityOrderingService
	{
		void PutAfter(Guid priorityId, Guid targetPriorityId);
		void PutFirst(Guid priorityId);
	}
}
