/*
 * Stores and reads absences through the absence context. It publishes an added or removed event,
 * or an updated event when the dates or the replacement user change, each tagged with the origin
 * from the origin context. Filtered queries come back sorted, by start date unless an order is
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.AbsencePlanner.Ordering;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.AbsencePlanner
{
	internal class AbsenceRepository : IAbsenceRepository
	{
		private readonly IAbsenceContext _absenceContext;
		private readonly IEventBus _eventBus;
		private readonly IOriginContext _originContext;

		private readonly System.Linq.Expressions.Expression<Func<Absence, DateTime>> _defaultOrder = absence => absence.StartDate;

		public AbsenceRepository(IAbsenceContext absenceContext, IEventBus eventBus, IOriginContext originContext) 
		{
			_absenceContext = absenceContext;
			_eventBus = eventBus;
			_originContext = originContext;
		}

		public void Add(Absence newEntity)
		{
			_absenceContext.Absences.Add(newEntity);

			_eventBus.Trigger(AbsenceAdded.Create(newEntity, _originContext.Origin));
		}

		public void Delete(Guid pkey)
		{
			var absence = Get(pkey);

			// The removal event is built from the absence while it is still in the context. If the
			// id is unknown, Get has already thrown NotFoundException.
			_eventBus.Trigger(AbsenceRemoved.Create(absence, _originContext.Origin));

			_absenceContext.Absences.Remove(absence);
		}

		public Absence Get(Guid pkey)
		{
			// SingleOrDefault also throws if more than one absence shares the id. No match leads
			// to NotFoundException.
			var absence = _absenceContext.Absences.SingleOrDefault(a => a.Id == pkey);

			if (absence == null)
			{
				throw new NotFoundException<Absence>(pkey, ExceptionType.Undefined);
			}

			return absence;
		}

		public IOrderedQueryable<Absence> Get(IEnumerable<IFilter<Absence>> filters)
		{
			return Get(filters, new StartDateOrder(true));
		}

		public IOrderedQueryable<Absence> Get(IEnumerable<IFilter<Absence>> filters, IOrder<Absence> order)
        {
			IQueryable<Absence> queryable = _absenceContext.Absences;

			// Absent and replacement users are loaded with each absence. Filters are chained as
			// successive Where calls, so all of them must match, and an empty filter list returns
			// every absence.
			queryable = queryable.Include(a => a.AbsentUser).Include(a => a.ReplacementUser);
			queryable = filters.Aggregate(queryable, (current, filter) => current.Where(filter.Filter));
            
			return order.Order(queryable);
		}

		public IQueryable<Absence> GetAll()
		{
			// Takes no filters and always sorts by start date ascending, using the stored
			// expression.
			return _absenceContext.Absences.OrderBy(_defaultOrder);
		}

		public void Update(AbsenceUpdater updater)
		{
			var absence = Get(updater.Id);
			// Converted before any field is assigned, so the update event receives one conversion
			// from before the changes and one from after them.
			var earlierSnapshot = (AbsenceSnapshot)absence;

			if (updater.StartDate.NeedsUpdate)
			{
				absence.StartDate = updater.StartDate.NewValue;
			}

			if (updater.EndDate.NeedsUpdate)
            {
	            absence.EndDate = updater.EndDate.NewValue;
            }

			if (updater.Color.NeedsUpdate)
			{
				absence.Color = updater.Color.NewValue;
			}

			if (updater.ReplacementUser.NeedsUpdate)
			{
				absence.ReplacementUser = updater.ReplacementUser.NewValue;
			}

			if (updater.AccessToAbsentUserTickets.NeedsUpdate)
			{
				absence.AccessToAbsentUserTickets = updater.AccessToAbsentUserTickets.NewValue;
			}
			
			// Changing only the color or the ticket access flag raises no event.
			if(updater.StartDate.NeedsUpdate || updater.EndDate.NeedsUpdate || updater.ReplacementUser.NeedsUpdate)
            {
            	var domainEvent = AbsenceUpdated.Create(earlierSnapshot, (AbsenceSnapshot)absence, _originContext.Origin);

	            _eventBus.Trigger(domainEvent);
            }
        }
	}
}
