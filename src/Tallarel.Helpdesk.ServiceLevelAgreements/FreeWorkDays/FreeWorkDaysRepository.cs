/*
 * Repository over the context's FreeWorkDays set that raises a domain event on the event bus after
 * each add, delete or date change. Add rejects a day overlapping an existing one. Delete and
 * Update go through Get, so an unknown id throws NotFoundException before anything changes.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using FreeWorkDayExpression = System.Linq.Expressions.Expression<System.Func<Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.FreeWorkDay, bool>>;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    public class FreeWorkDaysRepository : IFreeWorkDaysRepository
    {
        private readonly IFreeWorkDaysContext _context;
        private readonly IEventBus _eventBus;

        public FreeWorkDaysRepository(IFreeWorkDaysContext context, IEventBus eventBus)
        {
            _context = context;
            _eventBus = eventBus;
        }

        public void Add(FreeWorkDay newEntity)
        {
            // The overlap check runs first, so a rejected day is neither added nor announced.
            if (_context.FreeWorkDays.Any(IsSameFreeWorkDay(newEntity)))
            {
                throw new ArgumentException<FreeWorkDay>("Free work day with same date already exists");
            }
            _context.FreeWorkDays.Add(newEntity);
            _eventBus.Trigger(new FreeWorkDayAdded(newEntity));
        }

        public void Delete(Guid pkey)
        {
            var entity = Get(pkey);
            _context.FreeWorkDays.Remove(entity);
            _eventBus.Trigger(new FreeWorkDayRemoved(entity));
        }

        public FreeWorkDay Get(Guid pkey)
        {
            var entity = _context.FreeWorkDays.Find(pkey);
            if (entity == null)
            {
                throw new NotFoundException<FreeWorkDay>();
            }
            return entity;
        }

        public IQueryable<FreeWorkDay> GetAll()
        {
            return _context.FreeWorkDays;
        }

        public void Update(FreeWorkDayUpdater updater)
        {
            // Get throws for an unknown Id before any property is touched.
            var freeWorkDay = Get(updater.Id);
            if (updater.Date.NeedsUpdate)
            {
                // A temporary FreeWorkDay built from the new date lets the entity's constructor
                // derive StartDate, EndDate and ToLocalTimeOffset. Only those three are copied
                // onto the tracked entity.
                var newDay = new FreeWorkDay(updater.Date.NewValue, freeWorkDay.Title);
                freeWorkDay.StartDate = newDay.StartDate;
                freeWorkDay.EndDate = newDay.EndDate;
                freeWorkDay.ToLocalTimeOffset = newDay.ToLocalTimeOffset;
                // The event is raised before any title change is assigned below, and a title-only
                // change raises no event.
                _eventBus.Trigger(new FreeWorkDayUpdated(freeWorkDay));
            }
            if (updater.Title.NeedsUpdate)
            {
                freeWorkDay.Title = updater.Title.NewValue;
            }
        }

        /// <summary>
        /// Overlap means identical start and end, or the new start or end strictly inside an
        /// existing day. Because the bounds are strict, a new day starting exactly at an existing
        /// EndDate gives EndDate &lt; EndDate as false and is accepted.
        /// </summary>
        private FreeWorkDayExpression IsSameFreeWorkDay(FreeWorkDay @new)
        {
            return day => (day.StartDate == @new.StartDate && day.EndDate == @new.EndDate) ||
                        (@new.StartDate > day.StartDate && @new.StartDate < day.EndDate) ||
                        (@new.EndDate > day.StartDate && @new.EndDate < day.EndDate);
        }
    }
}
