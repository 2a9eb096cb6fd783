/*
 * Declares creating a priority from a name and returning it.
 */
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.Application.Priorities
{
	public interface IPriorityAddingService
	{
		Priority AddPriority (string name);
    }
}
