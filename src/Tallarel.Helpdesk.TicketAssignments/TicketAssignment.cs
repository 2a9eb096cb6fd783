/*
 * Declares the data access contracts for ticket assignment rules. The context exposes the
 * assignment and condition sets, and the repository combines adding, reading, filtering, updating
 * through TicketAssignmentUpdater and removal by Guid key into one interface.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using LinqKit;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Castle.Windsor;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public interface ITicketAssignmentContext
    {
        /// <summary>
        /// Conditions can be reached directly through this set as well as through each assignment's
        /// TicketAssignmentConditions collection.
        /// </summary>
        IDbSet<TicketAssignment> TicketAssignments { get; }
        IDbSet<TicketAssignmentCondition> TicketAssignmentConditions { get; }
    }

    public interface ITicketAssignmentRepository :
        IAddingRepository<Guid, TicketAssignment>,
        IReadingRepository<Guid, TicketAssignment>,
        IReadingAllRepository<Guid, TicketAssignment>,
        IReadingWithFiltersRepository<TicketAssignment>,
        IUpdatingRepository<Guid, TicketAssignment, TicketAssignmentUpdater>,
        IFilteringRepository<TicketAssignment>,
        IFilteringWithOrRepository<TicketAssignment>,
        IRemovingRepository<Guid>
    {
        /// <summary>
        /// The two GetWithOr overloads take either IFilter objects or raw predicates and return an
        /// IQueryable, so callers can keep composing the query before it runs.
        /// </summary>
        IQueryable<TicketAssignment> GetWithOr(List<IFilter<TicketAssignment>> filters);
        IQueryable<TicketAssignment> GetWithOr(IEnumerable<Expression<Func<TicketAssignment, bool>>> filters);
    }
}
