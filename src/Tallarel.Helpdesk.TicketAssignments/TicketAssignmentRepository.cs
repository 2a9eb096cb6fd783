/*
 * Stores ticket assignment rules in ITicketAssignmentContext and deletes them softly by setting
 * their Deleted flag. Add and Update check the rule (no EndUser role, one live rule per user,
 * conditions matching the quantifier) before they change the context, then trigger an event on the
 * event bus that carries the current origin. Most reads skip rows flagged Deleted; the WithDeleted
 * members and the explicit IReadingRepositoryWithDeleted Get include them. Filter lists are
 * combined either with AND (chained Where) or with OR (one combined predicate).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Filtering;
using Tallarel.nVision.Web.Exceptions;
using Castle.Windsor;
using LinqKit;
using LinqKit.Core;
using ExceptionType = Tallarel.nVision.Web.Exceptions.ExceptionType;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public class TicketAssignmentRepository
       : ITicketAssignmentRepository, ITicketAssignmentRepositoryWithDeleted
    {
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Sort key for ordered results: each ordered query uses OrderByDescending on it, so the
        /// newest rules come first.
        /// </summary>
        private readonly Expression<Func<TicketAssignment, DateTime>> _defaultOrder = t => t.CreationDate;


        private readonly ITicketAssignmentContext _ticketAssignmentContext;
        private readonly IUserService _userService;

        public TicketAssignmentRepository(ITicketAssignmentContext ticketAssignmentContext, IUserService userService, IEventBus eventBus, IOriginContext originContext)
        {
            _ticketAssignmentContext = ticketAssignmentContext;
            _userService = userService;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(TicketAssignment newEntity)
        {
            // newEntity.User must be set, because both checks dereference it before any other
            // validation runs.
            Require.IsFalse<ArgumentException<TicketAssignment>>(newEntity.User.UserRoleHd == UserRoleHd.EndUser, () => new ArgumentException<TicketAssignment>("Ticket assignment user cannot has EndUser roleHd"));
            // The duplicate check goes through GetAll, so a soft-deleted rule for the same user
            // does not block a new one.
            Require.IsFalse<ArgumentException<TicketAssignment>>(GetAll().Any(ta => ta.User.Id==newEntity.User.Id), () => new ArgumentException<TicketAssignment>($"Ticket assignment rule already exists for user ({newEntity.User.Id})."));

            // Validation runs before the entity enters the context, so a rejected rule is never
            // added and no event fires for it.
            ValidateTicketAssignmentCondition(newEntity.TicketAssignmentConditions, newEntity.QuantifierTicketAssignment);

            _ticketAssignmentContext.TicketAssignments.Add(newEntity);

            // The event is triggered only after every check has passed and the entity has been
            // added.
            _eventBus.Trigger(new TicketAssignmentAdded(newEntity.Id, _originContext.Origin));
        }

        public void Delete(Guid pKey)
        {
            // Get throws NotFoundException for an unknown or already deleted id, so deleting twice
            // fails the second time.
            var idea = Get(pKey);

            // Soft delete: the row stays in the context, and only the non-deleted reads stop
            // returning it.
            idea.Deleted = true;

            _eventBus.Trigger(new TicketAssignmentDeleted(idea.Id, _originContext.Origin));
        }

        public TicketAssignment Get(Guid pKey)
        {
            var ticketAssignment = _ticketAssignmentContext.TicketAssignments.Find(pKey);

            // A deleted row is reported exactly as a missing one.
            if (ticketAssignment == null || ticketAssignment.Deleted)
                throw new NotFoundException<TicketAssignment>(pKey);

            return ticketAssignment;
        }

        public TicketAssignment GetWithDeleted(Guid pKey)
        {
            var ticketAssignment = _ticketAssignmentContext.TicketAssignments.Find(pKey);

            // Unlike Get, this throws only when the key does not exist at all.
            if (ticketAssignment == null)
                throw new NotFoundException<TicketAssignment>(pKey);

            return ticketAssignment;
        }

        public IOrderedQueryable<TicketAssignment> Get(IEnumerable<IFilter<TicketAssignment>> filters)
        {
            // Filters are ANDed by the overload below, and the result is then ordered newest
            // first.
            return Get(filters.Select(f => f.Filter)).OrderByDescending(_defaultOrder);
        }

        public IQueryable<TicketAssignment> Get(IEnumerable<Expression<Func<TicketAssignment, bool>>> filters)
        {
            IQueryable<TicketAssignment> result = _ticketAssignmentContext.TicketAssignments
                    .Where(ta=>!ta.Deleted);

            // Each filter adds another Where, so rows must match every filter; an empty list
            // leaves all non-deleted rows, unordered.
            result = filters.Aggregate(result, (current, filter) => current.Where(filter));

            return result;
        }

        IQueryable<TicketAssignment> IFilteringWithOrRepository<TicketAssignment>.Get(IEnumerable<Expression<Func<TicketAssignment, bool>>> filters)
        {
            var unfilteredResult = _ticketAssignmentContext.TicketAssignments.Where(ta => !ta.Deleted);
            IQueryable<TicketAssignment> result = unfilteredResult;

            if (filters.Any())
            {
                // False is the neutral start for an OR chain: False OR a OR b matches exactly what
                // a OR b matches.
                Expression<Func<TicketAssignment, bool>> whereOrExpression = PredicateBuilder.False<TicketAssignment>();
                whereOrExpression = filters.Aggregate(whereOrExpression, (current, next) => PredicateBuilder.Or(current, next));

                // AsExpandable lets LinqKit expand the combined sub-expressions before the query
                // provider sees them.
                result = unfilteredResult.AsExpandable().Where(whereOrExpression);
            }

            // With no filters the predicate is skipped, so every non-deleted row is returned
            // rather than none.
            return result.OrderByDescending(_defaultOrder);
        }

        TicketAssignment IReadingRepositoryWithDeleted<Guid, TicketAssignment>.Get(Guid pKey)
        {
            // Unlike the public Get, this returns null for a missing key and includes deleted
            // rows.
            return _ticketAssignmentContext.TicketAssignments.FirstOrDefault(a => a.Id == pKey);
        }

        public IQueryable<TicketAssignment> GetAll()
        {
            return _ticketAssignmentContext.TicketAssignments.Where(ta=>!ta.Deleted).OrderByDescending(_defaultOrder);
        }

        public IQueryable<TicketAssignment> GetAllWithDeleted()
        {
            return _ticketAssignmentContext.TicketAssignments.AsQueryable();
        }

        public IQueryable<TicketAssignment> GetWithOr(List<IFilter<TicketAssignment>> filters)
        {
            var unfilteredResult = _ticketAssignmentContext.TicketAssignments.Where(ta => !ta.Deleted);

            var result = unfilteredResult;
            
            // The predicate starts empty, and each filter below is ORed into it.
            var wherePredicate = PredicateBuilder.New<TicketAssignment>(); ;

            foreach (var filter in filters)
            {
                // Or on the ExpressionStarter updates the starter itself, so the returned
                // expression does not need to be kept.
                wherePredicate.Or(filter.Filter);
            }

            result = result.Where(wherePredicate);

            // Unlike the explicit OR overload, this result is not ordered.
            return result;
        }

        public IQueryable<TicketAssignment> GetWithOr(IEnumerable<Expression<Func<TicketAssignment, bool>>> filters)
        {
            var unfilteredResult = _ticketAssignmentContext.TicketAssignments
                .Where(ta => !ta.Deleted);
            
            
            // The OR combination here is built by OrExpressionsAggregator; the result is filtered
            // to non-deleted rows and not ordered.
            var aggregator = new OrExpressionsAggregator<TicketAssignment>(filters);

            var aggregatedFilter = aggregator.Aggregate();
            
            var result = unfilteredResult.Where(aggregatedFilter);

            return result;
        }

        public void Update(TicketAssignmentUpdater updater)
        {
            // Loading through Get means updating a missing or deleted rule throws
            // NotFoundException before anything changes.
            TicketAssignment ticketAssignment = Get(updater.Id);

            if (updater.UserId.NeedsUpdate)
            {
                // Passes when the user stays the same or no other live rule has the new user; for
                // example, moving a rule to user B fails while another non-deleted rule belongs to
                // B.
                Require.IsTrue<ArgumentException<TicketAssignment>>(ticketAssignment.User.Id == updater.UserId.NewValue || !GetAll().Any(ta => ta.User.Id == updater.UserId.NewValue),() => new ArgumentException<TicketAssignment>($"Ticket assignment rule already exists for user ({updater.UserId.NewValue})."));

                User user = _userService.Get(updater.UserId.NewValue);

                // The role is checked on the user loaded by the user service, not on an id the
                // caller supplies.
                Require.IsFalse<ArgumentException<TicketAssignment>>(user.UserRoleHd == UserRoleHd.EndUser, () => new ArgumentException<TicketAssignment>("Ticket assignment user cannot has EndUser roleHd"));

                ticketAssignment.User = user;
            }

            if (updater.IsActive.NeedsUpdate)
                ticketAssignment.IsActive = updater.IsActive.NewValue;

            if (updater.TicketAssignmentTickets.NeedsUpdate)
            {
                // Rejects switching to All when the same update also sends a non-empty condition
                // list; All with an empty or null list passes.
                Require.IsFalse<ArgumentException<TicketAssignment>>((QuantifierTicketAssignment)updater.TicketAssignmentTickets==QuantifierTicketAssignment.All &&(updater.TicketAssignmentConditions.NeedsUpdate && updater.TicketAssignmentConditions.NewValue != null && updater.TicketAssignmentConditions.NewValue.Any()),()=>new ArgumentException<TicketAssignment>("Ticket assignment quantifier cannot be set to all with conditions"));
                ticketAssignment.QuantifierTicketAssignment = (QuantifierTicketAssignment)updater.TicketAssignmentTickets;

                if (ticketAssignment.QuantifierTicketAssignment == QuantifierTicketAssignment.All)
                {
                    // Switching to All removes every existing condition from the context. ToList
                    // copies them first, so the collection is not changed while it is being
                    // enumerated.
                    foreach (var ticketAssignmentCondition in ticketAssignment.TicketAssignmentConditions.ToList())
                    {
                        _ticketAssignmentContext.TicketAssignmentConditions.Remove(ticketAssignmentCondition);
                    }
                }
            }
            if (updater.TicketAssignmentConditions.NeedsUpdate)
            {
                // Validation uses the quantifier already on the entity, which the block above may
                // have just changed. For example, Selected sent with an empty condition list
                // throws here.
                ValidateTicketAssignmentCondition(updater.TicketAssignmentConditions.NewValue, ticketAssignment.QuantifierTicketAssignment);
                
                // The old conditions are removed from the context before the new collection
                // replaces them, so none of them stay behind.
                foreach (var ticketAssignmentCondition in ticketAssignment.TicketAssignmentConditions.ToList())
                {
                    _ticketAssignmentContext.TicketAssignmentConditions.Remove(ticketAssignmentCondition);
                }

                ticketAssignment.TicketAssignmentConditions = updater.TicketAssignmentConditions.NewValue;
            }

            // The event fires on every successful call, even when no field needed updating.
            _eventBus.Trigger(new TicketAssignmentUpdated(ticketAssignment.Id, _originContext.Origin));
        }

        private void ValidateTicketAssignmentCondition(ICollection<TicketAssignmentCondition> ticketAssignmentConditions, QuantifierTicketAssignment ticketAssignmentTickets)
        {
            // SingleOrDefault allows at most one condition of each kind; two category conditions
            // would make it throw InvalidOperationException.
            var categoryTicketAssignmentCondition = ticketAssignmentConditions.OfType<CategoryTicketAssignmentCondition>().SingleOrDefault();
            var departmentTicketAssignmentCondition = ticketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>().SingleOrDefault();
            var requesterUserGroupsTicketAssignmentCondition = ticketAssignmentConditions.OfType<RequesterUserGroupsTicketAssignmentCondition>().SingleOrDefault();

            // Categories are checked only when some are given; a deleted one rejects the whole
            // rule.
            if (categoryTicketAssignmentCondition?.Categories?.Count > 0)
                Require.IsTrue<ArgumentException<TicketAssignment>>(categoryTicketAssignmentCondition.Categories.All(c => !c.Deleted), () => new ArgumentException<TicketAssignment>("Category deleted"));

            // Departments are checked for deletion only in the two modes that compare against a
            // department list.
            if (departmentTicketAssignmentCondition?.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsSetAndEqual || departmentTicketAssignmentCondition?.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual)
            {
                if (departmentTicketAssignmentCondition.Departments?.Count > 0)
                    Require.IsTrue<ArgumentException<TicketAssignment>>(departmentTicketAssignmentCondition.Departments.All(c => !c.Deleted), () => new ArgumentException<TicketAssignment>("Department deleted"));
            }

            // Requester groups are checked whenever the condition exists, so its
            // RequesterUserGroups must not be null.
            if (requesterUserGroupsTicketAssignmentCondition!=null)
                Require.IsTrue<ArgumentException<TicketAssignment>>(requesterUserGroupsTicketAssignmentCondition.RequesterUserGroups.All(c => !c.Deleted), () => new ArgumentException<TicketAssignment>("RequesterUserGroups deleted"));

            // Throws only when the quantifier is Selected and no condition selects anything. That
            // means no category, no department rule that selects by itself and no requester group.
            // IsNotSetOrSetAndEqual, IsSet and IsNotSet each count as a
            // selection even with an empty list. IsSetAndEqual counts only when at
            // least one department is given. A missing department condition leaves the enum
            // comparisons null, so those terms pass.
            if (!(categoryTicketAssignmentCondition?.Categories?.Count > 0) &&
                departmentTicketAssignmentCondition?.AssignmentDepartmentCondition != TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual &&
                !(departmentTicketAssignmentCondition?.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsSetAndEqual && departmentTicketAssignmentCondition?.Departments?.Count > 0) &&
                departmentTicketAssignmentCondition?.AssignmentDepartmentCondition != TicketAssignmentDepartmentCondition.IsSet &&
                departmentTicketAssignmentCondition?.AssignmentDepartmentCondition != TicketAssignmentDepartmentCondition.IsNotSet &&
                !(requesterUserGroupsTicketAssignmentCondition?.RequesterUserGroups?.Count > 0) &&
                ticketAssignmentTickets == QuantifierTicketAssignment.Selected)
            {
                throw new ArgumentException<TicketAssignment>("Quantifier sets to selected, but nothing has been send");
            }

          // With quantifier All, any condition object fails, even one with empty lists; for
          // example, a department condition with no departments still throws.
          if (ticketAssignmentTickets == QuantifierTicketAssignment.All && 
                    (categoryTicketAssignmentCondition != null || departmentTicketAssignmentCondition!=null || requesterUserGroupsTicketAssignmentCondition != null)
                )
            {
                throw new ArgumentException<TicketAssignment>("Cannot set to to all condition");
            }
        }
    }
}
