/*
 * Turns absence start and end dates that have passed into domain events, once per Run call. The
 * time of the previous run is kept in the cache service. Absences whose start or end falls between
 * that time (inclusive) and the current UTC time (exclusive) become separate Start or End events.
 * These are published in time order, and then the current time is stored as the next starting
 * point.
 */
using System;
using System.Linq;

using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.AbsencePlanner
{
	public class AbsenceEventWatcher
    {
        private readonly IAbsenceRepository _absenceRepository;
        private readonly ICacheService _cacheService;
        private readonly IEventBus _eventBus;

        public AbsenceEventWatcher(ICacheService cacheService, IEventBus eventBus, IAbsenceRepository absenceRepository)
        {
            _cacheService = cacheService;
            _eventBus = eventBus;
            _absenceRepository = absenceRepository;
        }

        public void Run()
        {
            var cachedValue = _cacheService.Get<AbsenceWatcherCache>();
            // If nothing is cached, the window starts at DateTime.MinValue, so the first run
            // publishes every start and end already in the past.
            var lastCheck = cachedValue?.LastCheck ?? DateTime.MinValue;
            var now = DateTime.UtcNow;

            var absencesChanges = _absenceRepository.GetAll()
                .Where(a => (a.StartDate >= lastCheck && a.StartDate < now) || (a.EndDate >= lastCheck && a.EndDate < now))
                .ToList();

            // At equal timestamps End sorts before Start, because ThenByDescending puts End (1)
            // ahead of Start (0). An absence ending at 10:00 is reported before another one
            // starting at 10:00.
            var absenceEvents = absencesChanges.Where(a => a.StartDate >= lastCheck && a.StartDate < now).Select(a => Tuple.Create(AbsenceEventType.Start, a.StartDate, a))
                .Union(absencesChanges.Where(a => a.EndDate >= lastCheck && a.EndDate < now).Select(a => Tuple.Create(AbsenceEventType.End, a.EndDate, a)))
                .OrderBy(a => a.Item2).ThenByDescending(a => a.Item1);

            foreach (var absenceEvent in absenceEvents.ToList())
            {
                switch (absenceEvent.Item1)
                {
                    case AbsenceEventType.Start:
                        _eventBus.Trigger(AbsenceStarted.Create(absenceEvent.Item3));
                        break;

                    case AbsenceEventType.End:
                        _eventBus.Trigger(AbsenceEnded.Create(absenceEvent.Item3));
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // This is stored only after every event has been triggered, so if a handler throws,
            // the window is not advanced and the next run covers it again.
            _cacheService.Set(new AbsenceWatcherCache { LastCheck = now });
        }

        private enum AbsenceEventType
        {
            Start,
            End
        }
    }

    internal class AbsenceWatcherCache
    {
        public DateTime LastCheck { get; set; }
    }
}
