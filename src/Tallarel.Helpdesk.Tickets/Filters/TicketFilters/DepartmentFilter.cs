/*
 * Keeps tickets whose related device belongs to one of the given department ids. It returns a
 * plain equality predicate when exactly one id is given, and an array membership test otherwise.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class DepartmentFilter : IFilter<Ticket>
    {
        private readonly int[] _departmentIds;

        public DepartmentFilter(int[] departmentIds)
        {
            _departmentIds = departmentIds;
        }

        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // An empty array falls through to the Contains branch and matches no ticket. A
                // null array throws here.
                if (_departmentIds.Length == 1)
                {
                    int id = _departmentIds[0];
                    return ticket => ticket.RelatedDevice.Department.Id == id;
                }
                // The lambda reads the field through this when it runs, so later edits to the
                // array passed in are seen.
                return ticket => _departmentIds.Contains(ticket.RelatedDevice.Department.Id);
            }
        }
    }
}
