/*
 * Stores and queries per-user ticket visibility settings through the context's
 * UserTicketVisibilitySettings set. Add and Delete only change that set, and no method here saves
 * the changes. Every query method starts from GetAll, so filters and ordering combine into one
 * deferred query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public class UserTicketVisibilitySettingsRepository : IUserTicketVisibilitySettingsRepository {
		private readonly ITicketVisibilitySettingsContext _ticketVisibilitySettingsContext;

		public UserTicketVisibilitySettingsRepository(ITicketVisibilitySettingsContext ticketVisibilitySettingsContext) {
			_ticketVisibilitySettingsContext = ticketVisibilitySettingsContext;
		}

		public void Add(UserTicketVisibilitySettings newEntity) {
			_ticketVisibilitySettingsContext.UserTicketVisibilitySettings.Add(newEntity);
		}

		public void Delete(Guid pkey) {
			var visibilitySettings = Get(pkey);
			_ticketVisibilitySettingsContext.UserTicketVisibilitySettings.Remove(visibilitySettings);
		}

		public UserTicketVisibilitySettings Get(Guid pkey) {
			var visibilitySetting = _ticketVisibilitySettingsContext.UserTicketVisibilitySettings.FirstOrDefault(s => s.Id == pkey);
			// A missing Id throws a not-found validation exception instead of returning null, so
			// Delete on an unknown Id throws as well.
			Require.IsTrue<NotFoundException<UserTicketVisibilitySettings>>(visibilitySetting != null, () =>
				new NotFoundException<UserTicketVisibilitySettings>(ExceptionType.Undefined));
			return visibilitySetting;
		}

		public IQueryable<UserTicketVisibilitySettings> Get(IEnumerable<Expression<Func<UserTicketVisibilitySettings, bool>>> filters) {
			// Each filter is chained as another Where on the running query, so all of them must
			// hold. With filters [a, b], the result is GetAll().Where(a).Where(b). An empty
			// sequence leaves the Aggregate seed, GetAll(), unchanged.
			if (filters != null)
				return filters.Aggregate(GetAll(), (current, filter) => current.Where(filter));
			return GetAll();
		}

		public IOrderedQueryable<UserTicketVisibilitySettings> Get(IEnumerable<IFilter<UserTicketVisibilitySettings>> filters, IOrder<UserTicketVisibilitySettings> ordering) {
			// A null filter list becomes an empty sequence, so every row is returned. Otherwise
			// each IFilter contributes only its Filter expression.
			var filtersQueryable = filters != null ? filters.Select(f => f.Filter) : Enumerable.Empty<Expression<Func<UserTicketVisibilitySettings, bool>>>();
			var baseQuery = Get(filtersQueryable);
			// A supplied ordering replaces the default full-name sort entirely.
			if (ordering != null)
				return ordering.Order(baseQuery);
			// Without an explicit ordering, results are sorted by the user's full name so the
			// return type stays ordered.
			return baseQuery.OrderBy(u => u.User.FullName);
		}

		/// <summary>
		/// Returns the context set itself, so callers' queries run only when they are enumerated.
		/// </summary>
		public IQueryable<UserTicketVisibilitySettings> GetAll() {
			return _ticketVisibilitySettingsContext.UserTicketVisibilitySettings;
		}
	}
}
