/*
 * Builds a closed-ticket report from a report request whose RequestJson is deserialized into
 * Parameters. Process first loads every ticket-closing event in the requested window that passes
 * the parameter filters, and flattens each one into a ClosedTicket. Subclasses then supply the
 * grouping elements, a per-element filter and an optional skip rule. Each element yields one
 * ClosedTicketItem built from its tickets and their status-change history. The status groups and
 * tickets of the kept elements are pooled, and that pool feeds the optional "average" total and
 * the "sum" total appended after the items.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport {
	/// <summary>
	/// Generic report skeleton: TParam is the type of one grouping element from GetDataRange, and
	/// TResult is the result object created with new() and filled with Items and Total.
	/// </summary>
	internal abstract class BaseClosedTicketReportBuilder<TParam, TResult> : IReportBuilder 
		where TResult : ClosedTicketResult, new() {

		protected readonly DateTimeZones DateTimeZones;
		protected readonly ITicketContext _ticketContext;
		private readonly IJsonObjectSerializer _jsonObjectSerializer;

		protected BaseClosedTicketReportBuilder(ITicketContext ticketContext,
			IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones) {
			_ticketContext = ticketContext;
			_jsonObjectSerializer = jsonObjectSerializer;
			DateTimeZones = dateTimeZones;
		}

		public abstract ReportType ReportType { get; }

		protected abstract bool IncludeAverage { get; }

		public IReportResult Process(Report report) {
			// Start and end dates in the request are wall-clock values in the requester's time
			// zone, so they are converted to UTC before they are compared with the stored event
			// timestamps.
			Parameters parameters = this._jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

			DateTime fromDateUtc = DateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
			DateTime toDateUtc = DateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

			var closedTickets = new List<ClosedTicket>();
			// Materialized once, so the per-element filtering below runs in memory over this list
			// rather than querying again for each element.
			var closedTicketDTOs = GetClosedTicket(fromDateUtc, toDateUtc, parameters).ToArray();
			foreach (ClosedTicketDTO ticketDto in closedTicketDTOs) {
				// RequesterComments counts only comment events written by the ticket's requester,
				// and is 0 when the ticket has no requester.
				var closedTicket = new ClosedTicket {
					TicketId = ticketDto.Ticket.Id,
					CategoryId = ticketDto.Ticket.Category.Id,
					PriorityId = ticketDto.Ticket.Priority.Id,
					DepartmentId = ticketDto.Ticket.RelatedDevice?.Department?.Id,
					Assignee = ticketDto.Ticket.Assignee,
					CreationDate = ticketDto.Ticket.CreationDate,
					StartDate = ticketDto.Ticket.StartDate,
					ClosedDate = ticketDto.ClosedTicketEvent.CreationDate,
					ReactionEvent = ticketDto.ReactionEvent,
					WorkingTime = ticketDto.Ticket.WorkingTime,
					RequesterComments = ticketDto.Ticket.Requester == null ? 0 : ticketDto.Ticket.Events
							.OfType<TicketCommentAddedEvent>()
							.Count(c => c.User != null && c.User.Id == ticketDto.Ticket.Requester.Id)
				};
				closedTickets.Add(closedTicket);
			}

			var result = new TResult();
			var statuses = new List<IGrouping<Guid, TicketStatusChangedEvent>>();
			var closedTicketsForAverage = new List<ClosedTicket>();

			// A ticket matched by several elements lands in several items, and its tickets and
			// status groups are added to the pooled lists once per matching element.
			foreach (TParam element in GetDataRange(parameters)) {
				List<ClosedTicket> tickets = closedTickets.Where(FilterPredicate(element, parameters)).ToList();
				if (SkipElementBasedOnIdentifierData(tickets, element)) {
					continue;
				}

				closedTicketsForAverage.AddRange(tickets);

				Guid[] ticketsIds = tickets.Select(t => t.TicketId).ToArray();

				// Status history is queried per element from the context, restricted to the ids of
				// this element's tickets, and grouped so that each group holds the status-change
				// events of one ticket.
				IEnumerable<IGrouping<Guid, TicketStatusChangedEvent>> s = _ticketContext.TicketEvents.OfType<TicketStatusChangedEvent>()
					.Where(e => ticketsIds.Contains(e.Ticket.Id))
					.GroupBy(e => e.Ticket.Id, e => e).ToList();

				statuses.AddRange(s);

				result.Items.Add(PrepareItem(s, tickets, PresentIdentifier(element, parameters)));
			}

			// The average total, when present, is added before the sum total, so Total holds
			// [average, sum] or just [sum].
			if (IncludeAverage) {
				result.Total.Add(PrepareAverageTotalItem(closedTicketsForAverage, statuses, result));
			}
			result.Total.Add(PrepareSumTotalItem(closedTicketsForAverage, statuses));
			// Receives all loaded closed tickets, not only those that fell into a kept element.
			ExtendResult(result, closedTickets, parameters);

			return result;
		}

		protected virtual void ExtendResult(TResult result, List<ClosedTicket> closedTickets, Parameters parameters) {
		}

		protected abstract Func<ClosedTicket, bool> FilterPredicate(TParam element, Parameters parameters);

		protected abstract IEnumerable<TParam> GetDataRange(Parameters parameters);

		protected ClosedTicketItem PrepareItem(IEnumerable<IGrouping<Guid, TicketStatusChangedEvent>> statuses, IEnumerable<ClosedTicket> tickets, object identifier) {
			// An element with no tickets still produces an item, but one that carries only its
			// identifier and no figures.
			if (!tickets.Any()) {
				return new ClosedTicketItem {
					Identifier = identifier
				};
			}

			// All durations are in minutes. ReactionTime averages only tickets that have a
			// reaction event, measured from ticket creation to the first public comment by an
			// admin or agent, and is 0 when no ticket has one.
			return new ClosedTicketItem {
				Identifier = identifier,
				ClosedTickets = new TotalTicketTimeItem {
					Total = tickets.Count()
				},
				ReactionTime = new AverageTicketTimeItem {
					Average = tickets.Where(t => t.ReactionEvent != null).IfNotNull(list => list.Any() ? list.Average(t => (t.ReactionEvent.CreationDate - t.CreationDate).TotalMinutes) : 0, 0)
				},
				OpenTicketsTime = GetTimeForTicketsInState<TicketTimeItem>(TicketStatus.Open, statuses),
				WaitingTicketsTime = GetTimeForTicketsInState<TicketTimeItem>(TicketStatus.WaitingForResponse, statuses),
				SuspendedTicketsTime = GetTimeForTicketsInState<TicketTimeItem>(TicketStatus.Suspended, statuses),
				InApprovalTicketsTime = GetTimeForTicketsInState<TicketTimeItem>(TicketStatus.InApproval, statuses),
				SolvedTicketsTime = GetTimeForTicketsInState<TicketTimeItem>(TicketStatus.Solved, statuses),
				TotalTicketsTime = new TicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => {
						// A ticket without a StartDate contributes 0 minutes but still counts
						// toward the average: one ticket open 60 minutes and one with no start
						// average 30.
						if (!t.StartDate.HasValue) {
							return 0;
						}
						return (t.ClosedDate - t.StartDate.Value).TotalMinutes;
					}), 0),
					Total = tickets.IfNotNull(list => list.Sum(t => {
						if (!t.StartDate.HasValue) {
							return 0;
						}
						return (t.ClosedDate - t.StartDate.Value).TotalMinutes;
					}), 0)
				},
				TicketsWorkingTime = new TicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => t.WorkingTime), 0),
					Total = tickets.IfNotNull(list => list.Sum(t => t.WorkingTime), 0)
				},
				RequesterComments = new AverageTicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => t.RequesterComments), 0),
				}
			};
		}

		protected virtual object PresentIdentifier(TParam element, Parameters parameters) {
			// By default the element itself is the item identifier; subclasses may map it to
			// something displayable.
			return element;
		}

		protected virtual bool SkipElementBasedOnIdentifierData(List<ClosedTicket> tickets, TParam element) {
			return false;
		}

		private IEnumerable<ClosedTicketDTO> GetClosedTicket(DateTime startDateUtc, DateTime endDateUtc, Parameters parameters) {
			(_ticketContext as IRawSqlContext)?.SetRawCommandTimeout();

			// The window is half-open, from the start (inclusive) to the end (exclusive), on the
			// event's creation time, not on the ticket's.
			IQueryable<TicketEvent> baseQuery = _ticketContext.TicketEvents
				.Include(s => s.Ticket).Where(s => s.CreationDate >= startDateUtc && s.CreationDate < endDateUtc);

			// A ticket closed twice inside the window has two closing events and so yields two
			// entries.
			TicketEvent[] changesToClosedStatus = baseQuery
				.Where(s => s.Type == TicketEventType.StatusChanged && s.NewStatus == TicketStatus.Closed)
				.ToArray();
			var closeds = new List<ClosedTicketDTO>(changesToClosedStatus.Length);
			foreach (TicketEvent tte in changesToClosedStatus) {
				Ticket ticket = tte.Ticket;
				// A ticket without an assignee passes only when Unassigned is set, and one without
				// a device department passes only when NoDepartments is set; otherwise its ids
				// must appear in the requested lists.
				if ((ticket.Assignee != null ? parameters.AssigneeIds.Contains(ticket.Assignee.Id) : parameters.Unassigned)
						&& parameters.CategoryIds.Contains(ticket.Category.Id) && parameters.PriorityIds.Contains(ticket.Priority.Id)
						&& (ticket.RelatedDevice?.Department != null ? parameters.DepartmentIds.Contains(ticket.RelatedDevice.Department.Id) : parameters.NoDepartments)) {
					// The reaction event is the earliest added comment that is explicitly not
					// internal and explicitly written by an admin or agent; comments with unset
					// flags are ignored.
					var reactionEvent = ticket.Events.Where(c => c.Type == TicketEventType.CommentAdded).OrderBy(c => c.CreationDate)
						.FirstOrDefault(c => c.IsInternal.HasValue && !c.IsInternal.Value && c.ByAdminOrAgent.HasValue && c.ByAdminOrAgent.Value);
					closeds.Add(new ClosedTicketDTO {
						Ticket = ticket,
						ClosedTicketEvent = tte,
						ReactionEvent = reactionEvent
					});
				}
			}
			return closeds;
		}

		private ITicketTimeItem GetTimeForTicketsInState<T>(TicketStatus status, IEnumerable<IGrouping<Guid, TicketStatusChangedEvent>> statuses) where T : class, ITicketTimeItem, new() {

			// For each ticket, time in a status is the sum of the timestamps of events leaving it
			// minus the sum of those entering it. For example, entering Open at 10:00 and leaving
			// at 10:30 gives 1800 s; entering again at 11:00 and leaving at 11:10 adds 600 s.
			var sum = TimeSpan.FromSeconds(statuses.Sum(ticketStatusChanges => {
				return ticketStatusChanges.Where(s => s.OldStatus == status).OrderBy(e => e.CreationDate).Sum(e => (long)new TimeSpan(e.CreationDate.Ticks).TotalSeconds) -
					ticketStatusChanges.Where(s => s.NewStatus == status).OrderBy(e => e.CreationDate).Sum(e => (long)new TimeSpan(e.CreationDate.Ticks).TotalSeconds);
			}));

			// T selects the shape returned: TicketTimeItem carries both average and total,
			// AverageTicketTimeItem only the average, and TotalTicketTimeItem only the total. Any
			// other type throws.
			if (typeof(TicketTimeItem) == typeof(T)) {
				// The average divides by the number of ticket groups, meaning tickets with at
				// least one status change, and is null when there are none.
				var timeItem = new TicketTimeItem {
					Average = statuses.Any() ? sum.TotalMinutes / statuses.Count() : (double?)null,
					Total = sum.TotalMinutes
				};
				return timeItem as T;
			}

			if (typeof(AverageTicketTimeItem) == typeof(T)) {
				var averageTimeItem = new AverageTicketTimeItem {
					Average = statuses.Any() ? sum.TotalMinutes / statuses.Count() : (double?)null
				};
				return averageTimeItem as T;
			}

			if (typeof(TotalTicketTimeItem) == typeof(T)) {
				var totalTimeItem = new TotalTicketTimeItem {
					Total = sum.TotalMinutes
				};
				return totalTimeItem as T;
			}

			throw new NotSupportedException(typeof(T).ToString());
		}

		private ClosedTicketItem PrepareAverageTotalItem(List<ClosedTicket> tickets, List<IGrouping<Guid, TicketStatusChangedEvent>> statuses, ClosedTicketResult result) {
			// ClosedTickets here is tickets per item: 12 pooled tickets over 4 items gives 3, and
			// 0 when there are no items. Skipped elements are not counted because they never add
			// an item.
			return new ClosedTicketItem {
				Identifier = "average",
				ClosedTickets = new TotalTicketTimeItem {
					Total = result.Items.Any() ? (double)tickets.Count() / result.Items.Count() : 0
				},
				ReactionTime = new AverageTicketTimeItem {
					Average = tickets.Where(t => t.ReactionEvent != null).IfNotNull(list => list.Any() ? list.Average(t => (t.ReactionEvent.CreationDate - t.CreationDate).TotalMinutes) : 0, 0)
				},
				OpenTicketsTime = GetTimeForTicketsInState<AverageTicketTimeItem>(TicketStatus.Open, statuses),
				WaitingTicketsTime = GetTimeForTicketsInState<AverageTicketTimeItem>(TicketStatus.WaitingForResponse, statuses),
				SuspendedTicketsTime = GetTimeForTicketsInState<AverageTicketTimeItem>(TicketStatus.Suspended, statuses),
				InApprovalTicketsTime = GetTimeForTicketsInState<AverageTicketTimeItem>(TicketStatus.InApproval, statuses),
				SolvedTicketsTime = GetTimeForTicketsInState<AverageTicketTimeItem>(TicketStatus.Solved, statuses),
				TotalTicketsTime = new AverageTicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => {
						if (!t.StartDate.HasValue) {
							return 0;
						}
						return (t.ClosedDate - t.StartDate.Value).TotalMinutes;
					}), 0)
				},
				TicketsWorkingTime = new AverageTicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => t.WorkingTime), 0)
				},
				RequesterComments = new AverageTicketTimeItem {
					Average = tickets.IfNotNull(list => list.Average(t => t.RequesterComments), 0),
				}
			};
		}

		private ClosedTicketItem PrepareSumTotalItem(List<ClosedTicket> tickets, List<IGrouping<Guid, TicketStatusChangedEvent>> statuses) {
			// Figures are the plain sums over the pooled tickets; ReactionTime and
			// RequesterComments are left as empty items because summing them is not computed.
			return new ClosedTicketItem {
				Identifier = "sum",
				ClosedTickets = new TotalTicketTimeItem {
					Total = tickets.Count
				},
				ReactionTime = new TotalTicketTimeItem(),
				OpenTicketsTime = GetTimeForTicketsInState<TotalTicketTimeItem>(TicketStatus.Open, statuses),
				WaitingTicketsTime = GetTimeForTicketsInState<TotalTicketTimeItem>(TicketStatus.WaitingForResponse, statuses),
				SuspendedTicketsTime = GetTimeForTicketsInState<TotalTicketTimeItem>(TicketStatus.Suspended, statuses),
				InApprovalTicketsTime = GetTimeForTicketsInState<TotalTicketTimeItem>(TicketStatus.InApproval, statuses),
				SolvedTicketsTime = GetTimeForTicketsInState<TotalTicketTimeItem>(TicketStatus.Solved, statuses),
				TotalTicketsTime = new TotalTicketTimeItem {
					Total = tickets.IfNotNull(list => list.Sum(t => {
						if (!t.StartDate.HasValue) {
							return 0;
						}
						return (t.ClosedDate - t.StartDate.Value).TotalMinutes;
					}), 0)
				},
				TicketsWorkingTime = new TotalTicketTimeItem {
					Total = tickets.IfNotNull(list => list.Sum(t => t.WorkingTime), 0)
				},
				RequesterComments = new TotalTicketTimeItem()
			};
		}
	}
}
