/*
 * Stores and reads a user's views, split into custom views and views that come from global
 * aggregations. It also links global user views to an aggregation by the aggregation's Guid.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DomainModel.CustomFiltering;

    public interface IViewRepository
    {
        void AddView(int userId, View newView);

        void AddUserGlobalView(Guid globalViewAggregationId, GlobalUserViews newUserGlobalView);

        void RemoveSingleUserUserGlobalView(IEnumerable<Guid> globalUserViewsIds);

        /// <summary>
        /// Returns an ordered sequence, so callers can add ThenBy keys instead of sorting again.
        /// </summary>
        IOrderedEnumerable<View> GetAllUserViews(int userId);

        IEnumerable<View> GetUserCustomViews(int userId);

        IEnumerable<View> GetVisibleUserViews(int userId);

        IEnumerable<Guid> GetUserGlobalViewsIds(int userId);

        IEnumerable<View> GetUserGlobalViews(int userId);

        View GetView(int userId, Guid viewId);

        void RemoveCustomView(int userId, Guid viewId);

        void RemoveAbsentUserTicketsView(int userId, Guid viewId);

        /// <summary>
        /// Try pattern: returns false instead of throwing when no aggregation has the given id.
        /// </summary>
        bool TryGetGlobalViewAggregation(Guid globalViewAggregatorId, out GlobalViewsAggregation aggregation);

        void UpdateView(int userId, ViewUpdater viewUpdater, bool suppressEvent = false);

        /// <summary>
        /// Returns a query rather than a list, so callers can add more conditions before it runs.
        /// </summary>
        IQueryable<GlobalViewsAggregation> GetGlobalViewsAggregations();
    }
}
