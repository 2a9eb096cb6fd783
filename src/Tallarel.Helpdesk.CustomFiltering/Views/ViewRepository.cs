/*
 * Stores and looks up a user's helpdesk views through an Entity Framework context. It covers two
 * kinds: views owned directly by a user's custom-filtering record, and admin-created global views
 * held in aggregations that link a user to a view. Reads merge both sources into one list sorted
 * by Order, and NextViewOrder uses that merged list so each new view is placed after the user's
 * current highest order. Writes only change entities tracked by the context; no method here saves,
 * so the caller must commit. Adding or editing a global view raises events on the injected bus
 * unless the caller suppresses them.
 */
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;
using System.Data.Entity;
using Tallarel.Helpdesk.CustomFiltering.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.CustomFiltering.Views
{
    using Tallarel.Helpdesk;

    /// <summary>
    /// Repository over the custom-filtering context; every query and change goes through _context,
    /// and only global-view additions and edits publish on _eventBus.
    /// </summary>
    class ViewRepository : IViewRepository
    {
        readonly ICustomFilteringContext _context;
        readonly IEventBus _eventBus;

        public ViewRepository(ICustomFilteringContext context, IEventBus eventBus)
        {
            _context = context;
            _eventBus = eventBus;
        }

        /// <summary>
        /// Throws NotFoundException for an unknown aggregation id. The order comes from the link's
        /// user's merged views, so existing orders 0, 1 and 4 give the new view order 5;
        /// newUserGlobalView.User must be set.
        /// </summary>
        public void AddUserGlobalView(Guid globalViewAggregationId, GlobalUserViews newUserGlobalView)
        {
            GlobalViewsAggregation globalViewsAggregation = _context.GlobalViewAggregations.SingleOrDefault(a => a.Id == globalViewAggregationId);
            Require.NotEmpty(globalViewsAggregation, () => new NotFoundException<GlobalViewsAggregation>());

            var newViewOrder = NextViewOrder(newUserGlobalView.User.Id);
            newUserGlobalView.View.Order = newViewOrder;

            globalViewsAggregation.GlobalViews.Add(newUserGlobalView);
        }

        /// <summary>
        /// Throws NotFoundException when the user has no custom-filtering record. Custom and
        /// AbsentUserTickets views join the user's own list, and only Custom views are checked for
        /// name and conditions. GlobalAdminsCustom views get a new aggregation and need an admin;
        /// any other type throws.
        /// </summary>
        public void AddView(int userId, View newView)
        {
            UserCustomFiltering userCustomFiltering = GetUserCustomFiltering(userId);
            if (userCustomFiltering == null)
                throw new NotFoundException<UserCustomFiltering>();

            switch (newView.ViewType)
            {
                case ViewType.Custom:
                case ViewType.AbsentUserTickets:
                    AddUserView(newView, userCustomFiltering);
                    break;
                case ViewType.GlobalAdminsCustom:
                    AddGlobalView(newView, GetUser(userCustomFiltering));
                    break;
                default:
                    throw new ArgumentException<View>("New view should be of type 'Custom', 'AbsentUserTickets' or 'GlobalAdminsCustom'");
            }
        }

        /// <summary>
        /// OrderBy is stable, so when a user's own view and a global view share an Order, the
        /// user's own view comes first. Both sources are loaded before sorting.
        /// </summary>
        public IOrderedEnumerable<View> GetAllUserViews(int userId)
        {
            IEnumerable<View> userViews = GetUserCustomViews(userId);
            IEnumerable<View> userGlobalViews = GetUserGlobalViews(userId);

            return userViews.Concat(userGlobalViews).OrderBy(v => v.Order);
        }

        /// <summary>
        /// Eager-loads each aggregation's links, their views and those views' conditions; the query
        /// runs only when the caller enumerates it.
        /// </summary>
        public IQueryable<GlobalViewsAggregation> GetGlobalViewsAggregations()
        {
            return _context.GlobalViewAggregations.Include(v => v.GlobalViews.Select(ugv => ugv.View.Conditions));
        }

        public IEnumerable<View> GetUserCustomViews(int userId)
        {
            // Conditions are eager-loaded so callers can read them without further queries; a user
            // with no record gets an empty sequence instead of null.
            var userCustomFiltering = _context.UserCustomFilterings.Include(ucf => ucf.Views.Select(v => v.Conditions)).SingleOrDefault(ucf => ucf.User.Id == userId);
            if (userCustomFiltering != null)
                return userCustomFiltering.Views;

            return Enumerable.Empty<View>();
        }

        public IEnumerable<View> GetUserGlobalViews(int userId)
        {
            // Runs in two queries: the view ids are first loaded into memory, then Contains over
            // that list becomes an IN filter on Views so conditions can be included.
            var viewsIds = _context.GlobalViewAggregations
                .SelectMany(ag => ag.GlobalViews)
                .Where(gv => gv.User.Id == userId)
                .Select(gv => gv.View.Id)
                .ToList();

            return _context.Views.Include(v => v.Conditions)
                .Where(v => viewsIds.Contains(v.Id))
                .ToList();
        }

        /// <summary>
        /// Returns the ids of the link entries, not of the views themselves; these are the ids
        /// RemoveSingleUserUserGlobalView expects.
        /// </summary>
        public IEnumerable<Guid> GetUserGlobalViewsIds(int userId)
        {
            return _context.GlobalViewAggregations
                .SelectMany(ag => ag.GlobalViews)
                .Where(gv => gv.User.Id == userId)
                .Select(gv => gv.Id)
                .ToList();
        }

        public View GetView(int userId, Guid viewId)
        {
            // SingleOrDefault throws InvalidOperationException if the same id occurs twice in the
            // merged list, and returns null, turned into NotFoundException, when it is absent.
            View view = GetAllUserViews(userId).SingleOrDefault(v => v.Id == viewId);
            if (view == null)
                throw new NotFoundException<View>();

            return view;
        }

        public IEnumerable<View> GetVisibleUserViews(int userId)
        {
            // Filtering is deferred, so the Show flags are read when the result is enumerated.
            return GetAllUserViews(userId).Where(view => view.Show);
        }

        public void RemoveAbsentUserTicketsView(int userId, Guid viewId)
        {
            UserCustomFiltering userCustomFiltering = GetUserCustomFiltering(userId);
            if (userCustomFiltering == null)
                throw new NotFoundException<UserCustomFiltering>();

            // Only the user's own views are searched, so passing a global view id gives
            // NotFoundException.
            View view = userCustomFiltering.Views.SingleOrDefault(v => v.Id == viewId);
            if (view == null)
                throw new NotFoundException<View>();

            // Only AbsentUserTickets views can be removed here; Custom views go through
            // RemoveCustomView.
            Require.IsTrue<ArgumentException<ViewType>>(view.ViewType == ViewType.AbsentUserTickets, () => new ArgumentException<ViewType>($"Cannot remove view of type '{view.ViewType}'"));

            _context.Views.Remove(view);
        }

        public void RemoveCustomView(int userId, Guid viewId)
        {
            // Custom views are deleted directly. A GlobalAdminsCustom view removes its whole
            // aggregation, after an admin check. AbsentUserTickets and other types are refused.
            View view = GetAllUserViews(userId).SingleOrDefault(v => v.Id == viewId);
            if (view == null)
                throw new NotFoundException<View>();

            switch (view.ViewType)
            {
                case ViewType.Custom:
                    _context.Views.Remove(view);
                    break;
                case ViewType.GlobalAdminsCustom:
                    User user = GetUser(userId);

                    RemoveGlobalView(view, user);
                    break;
                default:
                    throw new ArgumentException<ViewType>($"Cannot remove view of type '{view.ViewType}'");
            }
        }

        public void RemoveSingleUserUserGlobalView(IEnumerable<Guid> globalUserViewsIds)
        {
            // Single throws for an unknown id, and removals already made earlier in the loop stay
            // pending on the context.
            foreach (Guid globalUserViewId in globalUserViewsIds)
            {
                GlobalUserViews globalUserView = _context.GlobalUserViews.Single(x => x.Id == globalUserViewId);

                _context.GlobalUserViews.Remove(globalUserView);
            }
        }

        public bool TryGetGlobalViewAggregation(Guid globalViewAggregatorId, out GlobalViewsAggregation aggregation)
        {
            // Uses the same eager loading as GetGlobalViewsAggregations; the out value is null
            // when false is returned.
            aggregation = _context.GlobalViewAggregations.Include(v => v.GlobalViews.Select(ugv => ugv.View.Conditions))
                                                         .SingleOrDefault(a => a.Id == globalViewAggregatorId);

            return aggregation != null;
        }

        public void UpdateView(int userId, ViewUpdater viewUpdater, bool suppressEvent = false)
        {
            View view = GetAllUserViews(userId).SingleOrDefault(v => v.Id == viewUpdater.Id);
            if (view == null)
                throw new NotFoundException<View>();

            User user = GetUser(userId);
            // Only Custom and GlobalAdminsCustom views can be edited. Global views also need an
            // admin, unless suppressEvent is set, which skips the role check as well as the
            // events.
            Require.IsTrue<ArgumentException<ViewType>>(ViewType.Custom == view.ViewType || ViewType.GlobalAdminsCustom == view.ViewType, () => new ArgumentException<ViewType>($"Cannot change view of type '{view.ViewType}'"));
            Require.IsTrue<ArgumentException<View>>(view.ViewType != ViewType.GlobalAdminsCustom || user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.Admin || suppressEvent, () => new ArgumentException<View>($"Only admins can edit global views"));

            // A Show change raises no event. Name and Conditions each trigger one, so changing
            // both on a global view publishes two events.
            if (viewUpdater.Show.NeedsUpdate)
                view.Show = viewUpdater.Show.NewValue;

            if (viewUpdater.Name.NeedsUpdate)
            {
                view.Name = viewUpdater.Name.NewValue;
                TriggerEventOnGlobalViewChanged(view, suppressEvent);
            }

            if (viewUpdater.Conditions.NeedsUpdate)
            {
                // The ToList copy lets conditions be removed from the context while looping; the
                // old conditions are deleted, not only detached from the view.
                foreach (var viewCondition in view.Conditions.ToList())
                    _context.ViewConditions.Remove(viewCondition);

                view.Conditions = viewUpdater.Conditions.NewValue.ToList();
                TriggerEventOnGlobalViewChanged(view, suppressEvent);
            }
        }

        void AddGlobalView(View view, User user)
        {
            // Each global view gets its own new aggregation holding a single link, and the event
            // carries that aggregation's id.
            Require.IsTrue<ArgumentException<View>>(user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.Admin, () => new ArgumentException<View>("Only admins can add global views"));

            var globalViewAggregation = new GlobalViewsAggregation();

            int newViewOrder = NextViewOrder(user.Id);
            view.Order = newViewOrder;

            GlobalUserViews globalUserViews = new GlobalUserViews(user, view);

            globalViewAggregation.GlobalViews.Add(globalUserViews);

            _context.GlobalViewAggregations.Add(globalViewAggregation);

            _eventBus.Trigger(new GlobalViewAggregatorAdded(globalViewAggregation.Id));
        }

        void AddUserView(View newView, UserCustomFiltering userCustomFiltering)
        {
            // AbsentUserTickets views skip validation, so they are accepted without a name or
            // conditions.
            if (newView.ViewType == ViewType.Custom)
            {
                ValidateCustomView(newView);
            }

            int newViewOrder = NextViewOrder(userCustomFiltering.User.Id);
            newView.Order = newViewOrder;

            userCustomFiltering.Views.Add(newView);
        }

        /// <summary>
        /// Throws NotFoundException when the user has no custom-filtering record or that record has
        /// no user.
        /// </summary>
        User GetUser(int userId)
        {
            UserCustomFiltering userCustomFiltering = GetUserCustomFiltering(userId);

            return GetUser(userCustomFiltering);
        }

        User GetUser(UserCustomFiltering userCustomFiltering)
        {
            Require.NotEmpty(userCustomFiltering, () => new NotFoundException<UserCustomFiltering>());
            Require.NotEmpty(userCustomFiltering.User, () => new NotFoundException<User>());

            return userCustomFiltering.User;
        }

        UserCustomFiltering GetUserCustomFiltering(int userId)
        {
            return _context.UserCustomFilterings.SingleOrDefault(ucf => ucf.User.Id == userId);
        }

        /// <summary>
        /// Returns one more than the highest Order across the user's own and global views, or 0
        /// when there are none; orders 2 and 7 give 8. Gaps left by removed views are never reused.
        /// </summary>
        int NextViewOrder(int userId)
        {
            IOrderedEnumerable<View> allUserViews = GetAllUserViews(userId);
            if (allUserViews.Any())
            {
                int maxOrder = allUserViews.Max(v => v.Order);

                return maxOrder + 1;
            }

            return 0;
        }

        void RemoveGlobalView(View view, User user)
        {
            Require.IsTrue<ArgumentException<View>>(user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.Admin, () => new ArgumentException<View>("Only admins remove add global views"));

            // Removes the entire aggregation containing the view; Single throws if no aggregation,
            // or more than one, holds it.
            GlobalViewsAggregation globalViewAggregation = _context.GlobalViewAggregations.Single(agg => agg.GlobalViews.Any(v => v.View.Id == view.Id));

            _context.GlobalViewAggregations.Remove(globalViewAggregation);
        }

        void TriggerEventOnGlobalViewChanged(View view, bool suppressEvent)
        {
            // Only unsuppressed changes to GlobalAdminsCustom views publish; the event names the
            // owning aggregation and the view.
            if (suppressEvent || view.ViewType != ViewType.GlobalAdminsCustom)
            {
                return;
            }

            var viewAggregatorId = _context.GlobalViewAggregations.Single(a => a.GlobalViews.Any(ugv => ugv.View.Id == view.Id)).Id;
            _eventBus.Trigger(new GlobalViewConditionsUpdated(viewAggregatorId, view.Id));
        }

        void ValidateCustomView(View newView)
        {
            // A Custom view needs a non-empty Name and at least one condition.
            Require.NotEmpty(newView.Name, () => new ArgumentException<View>("New view should have not empty Name"));
            Require.IsTrue<ArgumentNullException<ViewCondition>>(newView.Conditions.Any(), () => new ArgumentNullException<ViewCondition>("New view should have at least one condition"));
        }
    }

    /// <summary>
    /// Describes a partial edit. Id selects the view, and each PropertyUpdater's NeedsUpdate
    /// decides whether UpdateView applies its NewValue.
    /// </summary>
    public class ViewUpdater
    {
        public PropertyUpdater<IEnumerable<ViewCondition>> Conditions { get; set; }
        public Guid Id { get; set; }
        public PropertyUpdater<string> Name { get; set; }
        public PropertyUpdater<bool> Show { get; set; }
    }
}
