/*
 * Stores automations and changes them, deleting softly by setting the Deleted flag. Each add,
 * delete and update is announced on the event bus with the current origin. Reads exclude deleted
 * automations: the keyed Get throws NotFoundException for them, and the query overloads filter
 * them out. Add and Update check the subject and the action list before changing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Exceptions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using Tallarel.Helpdesk.DomainModel.Templates.email;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;
using ArgumentNullException = Tallarel.nVision.Web.Exceptions.ArgumentNullExceptions;

namespace Tallarel.Helpdesk.Automations
{
    public class AutomationRepository : IAutomationRepository
    {
        private readonly IAutomationContext _automationContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public AutomationRepository(IAutomationContext automationContext, IEventBus eventBus, IOriginContext originContext)
        {
            _automationContext = automationContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(Automation newAutomation)
        {
            // An empty subject throws here, before actions are validated or anything is stored.
            Require.NotEmpty(newAutomation.Subject, () => new ArgumentNullException<Automation>("ticket automation subject is null or empty"));

            ValidateActions(newAutomation.Actions.ToList());

            _automationContext.Automations.Add(newAutomation);
            _eventBus.Trigger(new AutomationAdded(newAutomation.Id, (OriginSnapshot)_originContext.Origin));
        }

        /// <summary>
        /// Get throws for a missing or already deleted automation, so a second delete of the same
        /// key throws and triggers no event.
        /// </summary>
        public void Delete(Guid pkey)
        {
            var automation = Get(pkey);
            automation.Deleted = true;
            _eventBus.Trigger(new AutomationDeleted(automation.Id, (OriginSnapshot)_originContext.Origin));
        }

        public Automation Get(Guid pkey)
        {
            var automation = _automationContext.Automations.Find(pkey);
            if (automation == null || automation.Deleted)
            {
                throw new NotFoundException<Automation>(pkey);
            }

            return automation;
        }

        public IQueryable<Automation> Get(IEnumerable<Expression<Func<Automation, bool>>> filters)
        {
            IQueryable<Automation> result = _automationContext.Automations.Where(x => !x.Deleted);
            if (filters != null)
            {
                // Each filter calls ToList on the current result and applies the compiled
                // predicate in memory. Only the Deleted check runs as a query against the context.
                // Every later filter works on loaded lists.
                result = filters.Aggregate(result, (current, filter) => current.ToList().Where(filter.Compile()).AsQueryable());
            }

            return result;
        }

        public IOrderedQueryable<Automation> Get(IEnumerable<IFilter<Automation>> filters, IOrder<Automation> ordering)
        {
            // Each IFilter contributes its Filter expression. With null filters only the Deleted
            // check applies before ordering.
            IQueryable<Automation> result = filters != null ? Get(filters.Select(f => f.Filter)) : Get(null);
            return ordering.Order(result);
        }

        /// <summary>
        /// All validation runs before any field is assigned, so an empty subject or invalid action
        /// list leaves the automation unchanged.
        /// </summary>
        public void Update(TicketAutomationUpdater updater)
        {
            var automation = Get(updater.Id);

            if (updater.Subject.NeedsUpdate)
            {
                Require.NotEmpty(updater.Subject.NewValue, () => new ArgumentNullException<Automation>("ticket automation subject is null or empty"));
            }

            if (updater.Actions.NeedsUpdate)
            {
                ValidateActions(updater.Actions.NewValue.ToList());
            }

            if (updater.Subject.NeedsUpdate)
            {
                automation.Subject = updater.Subject.NewValue;
            }

            if (updater.Description.NeedsUpdate)
            {
                automation.Description = updater.Description.NewValue;
            }

            if (updater.IsActive.NeedsUpdate)
            {
                automation.IsActive = updater.IsActive.NewValue;
            }

            if (updater.Quantifier.NeedsUpdate)
            {
                automation.Quantifier = updater.Quantifier.NewValue;
            }

            if (updater.AutomationTrigger.NeedsUpdate)
            {
                automation.AutomationTrigger = updater.AutomationTrigger.NewValue;
            }

            if (updater.Actions.NeedsUpdate)
            {
                // Snapshot taken before adding, so the newly added actions are not marked deleted
                // below. Example: existing non-deleted {A, B} and new {B, C}: C is added, A is
                // marked deleted, B stays. Matching uses the equality of AutomationAction.
                var actions = automation.Actions.ToList();
                foreach (var addedActions in updater.Actions.NewValue.Where(x => !actions.Where(a => !a.Deleted).Contains(x)).ToList())
                {
                    automation.Actions.Add(addedActions);
                }

                foreach (var deletedActions in actions.Where(x => !x.Deleted && !updater.Actions.NewValue.Contains(x)).ToList())
                {
                    deletedActions.Deleted = true;
                }
            }

            if (updater.Conditions.NeedsUpdate)
            {
                // Unlike actions, old conditions are removed from the AutomationConditions set
                // outright. The ToList copy keeps the removal from disturbing the enumeration.
                foreach (var condition in automation.Conditions.ToList())
                {
                    _automationContext.AutomationConditions.Remove(condition);
                }

                automation.Conditions = updater.Conditions.NewValue.ToList();
            }

            // The event fires even when no field needed an update.
            _eventBus.Trigger(new AutomationUpdated(automation.Id, (OriginSnapshot)_originContext.Origin));
        }

        /// <summary>
        /// Requires at least one action. Each email notification action may list at most 20
        /// addresses and 20 user ids. It must also have a receiver: the requester, the assignee, an
        /// address or a user. Example: 21 addresses, or no flags and no addresses or users, throws
        /// ArgumentException.
        /// </summary>
        private static void ValidateActions(List<AutomationAction> automationActions)
        {
            Require.IsTrue<ArgumentException<Automation>>(automationActions.Any(), () => new ArgumentException<Automation>("automation actions are empty"));
            foreach (var emailNotificationAction in automationActions.Select(a => a as SendTicketEmailNotificationAction).Where(a => a != null))
            {
                Require.IsTrue<ArgumentException<Automation>>(emailNotificationAction.Addresses.Count() <= 20, () => new ArgumentException<Automation>("Maximum number of destination email addresses is 20"));
                Require.IsTrue<ArgumentException<Automation>>(emailNotificationAction.UserIds.Count() <= 20, () => new ArgumentException<Automation>("Maximum number of destination users is 20"));
                Require.IsTrue<ArgumentException<Automation>>((emailNotificationAction.ToRequester || emailNotificationAction.ToAssignee || emailNotificationAction.Addresses.Any() || emailNotificationAction.UserIds.Any()), () => new ArgumentException<Automation>("No receiver user defined!"));
            }
        }

        public Automation[] AutomationWithArticle(Guid articleId)
        {
            // Deleted actions and deleted automations are both skipped. Distinct returns an
            // automation once even when several of its actions reference the article.
            return _automationContext.AutomationActions.Where(a => !a.Deleted)
                                                       .Where(a => a.Articles.Any(x => x.Id == articleId))
                                                       .Select(a => a.Automation)
                                                       .Distinct()
                                                       .Where(a => !a.Deleted)
                                                       .ToArray();
        }
    }
}
