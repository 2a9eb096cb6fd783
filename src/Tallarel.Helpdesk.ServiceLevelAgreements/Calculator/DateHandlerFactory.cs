/*
 * Builds the sorted spans that say when a metric's clock runs, starting from the day before a
 * given date. Free work days split the timeline into stopped spans and the gaps between them. With
 * working hours, the gaps are stopped, and each working period in a fifty-day window becomes its
 * own span.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
	public class DateHandlerFactory : IDateHandlerFactory
	{
		private const int DateLimit = 50;

		private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;

		public DateHandlerFactory(IFreeWorkDaysRepository freeWorkDaysRepository)
		{
			_freeWorkDaysRepository = freeWorkDaysRepository;
		}

		/// <summary>
		/// Sorts by start. At equal starts the stopped span comes before the running one, because
		/// the flag maps to 0 before 1.
		/// </summary>
		public LinkedList<DateChainHandler> BuildDateHandlers(Metric metric, DateTime dateFrom)
		{
			return new LinkedList<DateChainHandler>(GenerateDateChainHandlers(metric, dateFrom).ToList()
				.OrderBy(handler => handler.ChainHandlerStart)
				.ThenBy(handler => handler.IsMetricRuning ? 1 : 0));
		}

		private IEnumerable<DateChainHandler> GenerateDateChainHandlers(Metric metric, DateTime dateFrom)
		{
			// Starts at midnight of the day before dateFrom, so 10:30 on a Tuesday gives Monday
			// 00:00.
			var previousDate = dateFrom.Date.AddDays(-1);
			var dateTo       = previousDate.AddDays(DateLimit);

			// Truncation runs in the database, so free days starting at any time on previousDate
			// or later are kept.
			var freeWorkDays = metric.UseFreeWorkDays ? _freeWorkDaysRepository.GetAll()
				.Where(x => DbFunctions.TruncateTime(x.StartDate) >= previousDate)
				.OrderBy(fwd => fwd.StartDate)
				.ToArray() : new FreeWorkDay[] { };

			// Lead span up to the first free day, left open-ended when there is none.
			yield return new DateChainHandler
				         { ChainHandlerStart = previousDate, ChainHandlerEnd = freeWorkDays.FirstOrDefault()?.StartDate, IsMetricRuning = !metric.UseWorkingHours };

			for (var i = 0; i < freeWorkDays.Length; i++)
			{
				yield return new DateChainHandler
					         {
						         ChainHandlerStart = freeWorkDays[i].StartDate, ChainHandlerEnd = freeWorkDays[i].EndDate, IsMetricRuning = false
					         };

				// Gap after this free day, left open-ended after the last one.
				yield return new DateChainHandler
					         {
						         ChainHandlerStart = freeWorkDays[i].EndDate, ChainHandlerEnd = i + 1 < freeWorkDays.Length ? freeWorkDays[i + 1].StartDate : (DateTime?)null,
						         IsMetricRuning    = !metric.UseWorkingHours
					         };
			}

			// Without working hours, the gap spans already carry the running state and nothing
			// more is needed.
			if (!metric.UseWorkingHours)
				yield break;

			// Fifty offsets, 0 to 49, cover previousDate through the forty-ninth day after it.
			var daysRange = Enumerable.Range(0, (int)dateTo.Subtract(previousDate).TotalDays);
			var dates     = daysRange.Select(offset => previousDate.AddDays(offset));

			foreach (var date in dates)
			{
				var workWeekHoursWithSameDays = metric.WeekWorkingHours.WeekDays.Where(wd => wd.DayOfStart == date.DayOfWeek || wd.DayOfEnd == date.DayOfWeek);
				foreach (var weekDayWorkHoursItself in workWeekHoursWithSameDays)
				{
					// Entries matched only by their end day are skipped. An overnight period such
					// as Friday 22:00 to Saturday 06:00 is therefore emitted once, on Friday.
					if (date.DayOfWeek == weekDayWorkHoursItself.DayOfStart)
					{
						var workDayHoursStart = date.Add(weekDayWorkHoursItself.Start);
						// Tests only the date's midnight against each free day, with the free
						// day's end excluded.
						var isMetricRuningDuringWorkHours = !freeWorkDays.Any(fwd => fwd.StartDate <= date && fwd.EndDate > date);

						yield return new DateChainHandler
							         {
								         IsMetricRuning     = isMetricRuningDuringWorkHours,
								         ChainHandlerStart  = workDayHoursStart,
								         ChainHandlerEnd    = weekDayWorkHoursItself.DayOfEnd == date.DayOfWeek ? date.Add(weekDayWorkHoursItself.End) : date.AddDays(1).Add(weekDayWorkHoursItself.End)
							         };
					}
				}
			}
		}
	}
}
