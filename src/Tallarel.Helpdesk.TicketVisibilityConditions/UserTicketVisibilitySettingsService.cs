/*
 * Manages ticket visibility settings for each agent and for a single default record. It can create
 * an agent's settings from the defaults, copy one record's mode, quantifier and conditions onto
 * others, update a record from an updater, and delete it. For the Specified mode, Update and
 * UpdateDefaultSettings pass the same condition list to UpdateGroupConditions and then to
 * UpdateCategoryConditions, and OR together their change flags. Cloning and restoring both go
 * through ApplySettingsOn, which rewrites a record only when it differs from its source. Every
 * path that publishes a changed event snapshots the record before changing it and sends the old
 * model, the new model and the current origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.TicketVisibilityConditions
{
    public class UserTicketVisibilitySettingsService : IUserTicketVisibilitySettingsService
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IDefaultTicketVisibilitySettingsRepository _defaultTicketVisibilitySettingsRepository;
        private readonly IEventBus _eventBus;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Deletes condition entities whenever a record's conditions are dropped or replaced.
        /// </summary>
        private readonly ITicketVisibilityConditionsRepository _ticketVisibilityConditionsRepository;
        /// <summary>
        /// Per-user settings store; records are found both by their own Guid id and by the owning
        /// user's id.
        /// </summary>
        private readonly IUserTicketVisibilitySettingsRepository _ticketVisibilitySettingsRepository;
        private readonly IUserService _userService;

        public UserTicketVisibilitySettingsService(IUserTicketVisibilitySettingsRepository ticketVisibilitySettingsRepository,
            IDefaultTicketVisibilitySettingsRepository defaultTicketVisibilitySettingsRepository,
            IUserService userService,
            ILocalUserGroupRepository localUserGroupRepository,
            ICategoryRepository categoryRepository,
            ITicketVisibilityConditionsRepository ticketVisibilityConditionsRepository,
            IEventBus eventBus,
            IOriginContext originContext)
        {
            _ticketVisibilitySettingsRepository = ticketVisibilitySettingsRepository;
            _defaultTicketVisibilitySettingsRepository = defaultTicketVisibilitySettingsRepository;
            _userService = userService;
            _localUserGroupRepository = localUserGroupRepository;
            _categoryRepository = categoryRepository;
            _ticketVisibilityConditionsRepository = ticketVisibilityConditionsRepository;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        /// <summary>
        /// Creates settings only for an existing user with the Agent helpdesk role who has no
        /// settings yet, so repeated calls do not add a second record. Unknown users and non-agent
        /// users are ignored without error.
        /// </summary>
        public void AddDefaultTicketVisibilitySettings(int userId)
        {
            if (!_userService.TryGetUser(userId, out User userToCreateSettings))
            {
                return;
            }

            if (userToCreateSettings.UserRoleHd == UserRoleHd.Agent &&
                !_ticketVisibilitySettingsRepository.GetAll().Any(t => t.User.Id == userId))
            {
                // The new record is built by the default settings repository from the user entity.
                var defaultUserTicketVisibilitySettings =
                    _defaultTicketVisibilitySettingsRepository.GetDefaultUserTicketVisibilitySettings(userToCreateSettings);

                _ticketVisibilitySettingsRepository.Add(defaultUserTicketVisibilitySettings);
            }
        }


        /// <summary>
        /// Both source and destination hold settings record ids, not user ids. A destination id
        /// with no matching record is skipped, and a duplicated id still matches its record once.
        /// </summary>
        public void CloneTicketVisibilitySettingsTo(Guid source, Guid[] destination)
        {
            var      usersToApplySettings = _ticketVisibilitySettingsRepository.GetAll().Where(s => destination.Contains(s.Id));
            var template = _ticketVisibilitySettingsRepository.Get(source);

            // The query is materialized before the loop, so enumeration finishes before
            // ApplySettingsOn starts changing records and removing their conditions.
            foreach (var userSettings in usersToApplySettings.ToList())
            {
                // Each target passes the agent-role check, so a non-agent target throws and stops
                // the remaining copies. Copies already applied stay in place.
                ApplySettingsOn(userSettings, template);
            }
        }

        public IQueryable<UserTicketVisibilitySettings> Get(
            IEnumerable<IFilter<UserTicketVisibilitySettings>> filters,
            IOrder<UserTicketVisibilitySettings> order)
        {
            // Runs the caller's filters and order in the repository, then keeps only agents whose
            // user is not deleted.
            var agentVisibilitySettings =
                _ticketVisibilitySettingsRepository.Get(filters, order)
                                                   .Where(u => !u.User.Deleted && u.User.UserRoleHd == UserRoleHd.Agent);

            // The order is applied again to the narrowed query, so the returned IQueryable is
            // ordered after the extra Where.
            return order.Order(agentVisibilitySettings);
        }

        public DefaultTicketVisibilitySettings GetDefaultTicketVisibilitySettings()
        {
            // Single throws when there is no default record or more than one, so exactly one must
            // exist.
            return _defaultTicketVisibilitySettingsRepository.GetAll().Single();
        }

        public void RemoveTicketVisibilitySettings(int userId)
        {
            // Only the first record found for the user is deleted; if there is none, nothing
            // happens.
            var settingsToDelete = _ticketVisibilitySettingsRepository.GetAll().FirstOrDefault(u => u.User.Id == userId);
            if (settingsToDelete != null)
            {
                _ticketVisibilitySettingsRepository.Delete(settingsToDelete.Id);
            }
        }

        /// <summary>
        /// Overwrites a user record with the default record's mode, quantifier and conditions.
        /// ApplySettingsOn publishes an event only if something differed, and it throws for
        /// non-agent users.
        /// </summary>
        public void RestoreDefaultTicketVisibilitySettings(Guid id)
        {
            var userSettings = _ticketVisibilitySettingsRepository.Get(id);
            var defaultSettings =  _defaultTicketVisibilitySettingsRepository.GetAll().Single();

            ApplySettingsOn(userSettings, defaultSettings);
        }

        public void Update(TicketVisibilitySettingsUpdater updater)
        {
            var settingsToUpdate = _ticketVisibilitySettingsRepository.Get(updater.Id);
            // A missing record fails here with NotFoundException before anything is changed.
            Require.IsTrue(settingsToUpdate != null, () => new NotFoundException<TicketVisibilitySettings>(Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));
            // The mode must be supplied even when only the conditions are meant to change.
            Require.IsTrue(updater.TicketVisibilityMode.NeedsUpdate,
                           () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing TicketVisibilityMode parameter!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));

            var updated = false;
            // The snapshot is taken before any change, so the event can carry both the earlier and
            // the later state.
            var oldModel = new UserTicketVisibilitySettingsDomainEventModel(settingsToUpdate);
            switch (updater.TicketVisibilityMode.NewValue)
            {
                // Switching to All always marks an update and publishes an event, even when
                // the mode already was All.
                case TicketVisibilityMode.All:
                    settingsToUpdate.Mode = TicketVisibilityMode.All;
                    if (settingsToUpdate.Conditions != null && settingsToUpdate.Conditions.Any())
                    {
                        _ticketVisibilityConditionsRepository.RemoveRange(settingsToUpdate.Conditions);
                    }

                    updated = true;
                    break;

                case TicketVisibilityMode.Specified:
                    settingsToUpdate.Mode = TicketVisibilityMode.Specified;

                    // Specified needs at least one condition. Unlike UpdateDefaultSettings, it
                    // also needs an operator even when only one condition is sent.
                    Require.IsTrue(updater.Conditions.Any(),
                                   () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing Conditions!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));

                    Require.IsTrue(updater.Operator.NeedsUpdate,
                                   () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing Operator parameter!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));

                    // A change of quantifier alone is enough to publish an event.
                    if (settingsToUpdate.Quantifier != updater.Operator.NewValue)
                    {
                        settingsToUpdate.Quantifier = updater.Operator.NewValue;
                        updated = true;
                    }

                    // Group conditions are synced first, then category conditions, both from the
                    // same list. A condition type that is absent from the list is removed from the
                    // record.
                    var conditionsUpdater = updater.Conditions.ToList();
                    updated |= UpdateGroupConditions(conditionsUpdater, settingsToUpdate);
                    updated |= UpdateCategoryConditions(conditionsUpdater, settingsToUpdate);
                    break;

                case TicketVisibilityMode.Basic:
                    // Only a real mode change marks an update here. Resetting the quantifier or
                    // removing leftover conditions on a record already in Basic publishes nothing.
                    updated |= settingsToUpdate.Mode != (TicketVisibilityMode)(updater.TicketVisibilityMode);
                    settingsToUpdate.Mode = TicketVisibilityMode.Basic;
                    // Basic uses no conditions, so the quantifier is reset to its neutral AND
                    // value.
                    settingsToUpdate.Quantifier = ConditionOperator.And;
                    if (settingsToUpdate.Conditions != null && settingsToUpdate.Conditions.Any())
                    {
                        _ticketVisibilityConditionsRepository.RemoveRange(settingsToUpdate.Conditions);
                    }
                    
                    break;
                // Any mode value other than All, Specified and Basic is rejected.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (updated)
            {
                // Published at most once per call, after all changes, with the snapshot and a
                // fresh model of the current state.
                _eventBus.Trigger(new UserTicketVisibilitySettingsChanged(settingsToUpdate.Id, oldModel , 
                                                                          new UserTicketVisibilitySettingsDomainEventModel(settingsToUpdate), _originContext.Origin));
            }
        }

        /// <summary>
        /// Follows the same flow as Update, applied to the single default record, and publishes
        /// DefaultTicketVisibilitySettingsChanged instead.
        /// </summary>
        public void UpdateDefaultSettings(TicketVisibilitySettingsUpdater updater)
        {
            // Single throws unless exactly one default record exists; it takes the place of
            // Update's not-found check.
            var settingsToUpdate = _defaultTicketVisibilitySettingsRepository.GetAll().Single();

            Require.IsTrue(updater.TicketVisibilityMode.NeedsUpdate,
                           () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing TicketVisibilityMode parameter!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));

            var updated = false;
            // The default record is snapshotted with the same event model type used for user
            // records.
            var oldModel = new UserTicketVisibilitySettingsDomainEventModel(settingsToUpdate);
            switch (updater.TicketVisibilityMode.NewValue)
            {
                case TicketVisibilityMode.All:
                    // As in Update, switching to All always counts as a change, even when the mode
                    // was already All.
                    settingsToUpdate.Mode = TicketVisibilityMode.All;
                    if (settingsToUpdate.Conditions != null && settingsToUpdate.Conditions.Any())
                    {
                        _ticketVisibilityConditionsRepository.RemoveRange(settingsToUpdate.Conditions);
                    }

                    updated = true;
                    break;

                case TicketVisibilityMode.Specified:
                    settingsToUpdate.Mode = TicketVisibilityMode.Specified;

                    Require.IsTrue(updater.Conditions.Any(),
                                   () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing Conditions!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));

                    // The operator is required only when more than one condition is sent. With a
                    // single condition, the operator parameter is not checked.
                    if (updater.Conditions.Length > 1)
                    {                        
                        Require.IsTrue(updater.Operator.NeedsUpdate,
                                       () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsUpdater>("Missing Operator parameter!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));
                    }

                    if (settingsToUpdate.Quantifier != updater.Operator.NewValue)
                    {
                        settingsToUpdate.Quantifier = updater.Operator.NewValue;
                        updated = true;
                    }

                    var conditionsUpdater = updater.Conditions.ToList();
                    updated |= UpdateGroupConditions(conditionsUpdater, settingsToUpdate);
                    updated |= UpdateCategoryConditions(conditionsUpdater, settingsToUpdate);
                    break;

                case TicketVisibilityMode.Basic:
                    // As in Update, only a real mode change publishes an event.
                    updated |= settingsToUpdate.Mode != (TicketVisibilityMode)(updater.TicketVisibilityMode);
                    settingsToUpdate.Mode = TicketVisibilityMode.Basic;
                    settingsToUpdate.Quantifier = ConditionOperator.And;
                    if (settingsToUpdate.Conditions != null && settingsToUpdate.Conditions.Any())
                    {
                        _ticketVisibilityConditionsRepository.RemoveRange(settingsToUpdate.Conditions);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (updated)
            {
                _eventBus.Trigger(new DefaultTicketVisibilitySettingsChanged(settingsToUpdate.Id, oldModel ,  new UserTicketVisibilitySettingsDomainEventModel(settingsToUpdate), _originContext.Origin));
            }
        }

        /// <summary>
        /// Copies mode, quantifier and conditions from source onto an agent's record only when they
        /// differ, and publishes a single changed event in that case.
        /// </summary>
        private void ApplySettingsOn(UserTicketVisibilitySettings destination, TicketVisibilitySettings source)
        {
            // Only agent records may receive settings; any other record throws before anything is
            // compared or changed.
            if (destination.User.UserRoleHd != UserRoleHd.Agent)
            {
                throw new Tallarel.nVision.Web.Exceptions.NotSupportedException("Invalid user roleHd!");
            }
            
            var oldModel = new UserTicketVisibilitySettingsDomainEventModel(destination);
            
            // The cheap checks run first: a different mode, quantifier or condition count already
            // forces the copy.
            var needsToBeUpdated = (destination.Mode != source.Mode) || (destination.Quantifier != source.Quantifier) || 
                                   destination.Conditions.Count() != source.Conditions.Count();

            // With no conditions on either side, mode and quantifier decide alone. Example:
            // All/And against All/And with zero conditions publishes no event.
            if (!needsToBeUpdated && destination.Conditions.Any())
            {                
                // Both lists are sorted by the condition's runtime type name, so with at most one
                // condition per type, conditions of the same type line up by index. The counts
                // were found equal above, so indexing the source list cannot run past its end.
                var destinationAllConditions = destination.Conditions.ToList().OrderBy(c => c.GetType().FullName).ToList();
                var allSourceConditions = source.Conditions.ToList().OrderBy(c => c.GetType().FullName).ToList();
                
                // The loop stops at the first difference it finds.
                for (var i = 0; i < destinationAllConditions.Count && !needsToBeUpdated; i++)
                {
                    needsToBeUpdated |= destinationAllConditions[i].Operator != allSourceConditions[i].Operator;

                    if (destinationAllConditions[i] is TicketCategoryVisibilityCondition && allSourceConditions[i] is TicketCategoryVisibilityCondition)
                    {
                        // Category ids are compared as sorted sequences, so their order is
                        // ignored. For example, 3,1 against 1,3 matches, while 1,3 against 1,3,3
                        // differs.
                        needsToBeUpdated |= !((TicketCategoryVisibilityCondition)destinationAllConditions[i]).Categories.Select(c => c.Id).OrderBy(c => c)
                                                                                            .SequenceEqual(((TicketCategoryVisibilityCondition)allSourceConditions[i]).Categories.Select(c => c.Id).OrderBy(c => c));
                    }
                    else if(destinationAllConditions[i] is TicketRequesterGroupVisibilityCondition && allSourceConditions[i] is TicketRequesterGroupVisibilityCondition)
                    {
                        needsToBeUpdated |= !((TicketRequesterGroupVisibilityCondition)destinationAllConditions[i]).Groups.Select(c => c.Id).OrderBy(c => c)
                                                                                             .SequenceEqual(((TicketRequesterGroupVisibilityCondition)allSourceConditions[i]).Groups.Select(c => c.Id).OrderBy(c => c));
                        
                    }
                    else
                    {
                        // A pair whose types differ, or a condition that is neither a category nor
                        // a requester group condition, always counts as changed.
                        needsToBeUpdated = true;
                    }
                }                
            }

            if (needsToBeUpdated)
            {
                destination.Quantifier = source.Quantifier;
                destination.Mode = source.Mode;
                // The old conditions are deleted through the repository, then replaced by the
                // Clone() results of the source conditions.
                _ticketVisibilityConditionsRepository.RemoveRange(destination.Conditions);
                destination.Conditions = source.Conditions.Select(c => c.Clone()).ToList();

                _eventBus.Trigger(new UserTicketVisibilitySettingsChanged(destination.Id, oldModel , new UserTicketVisibilitySettingsDomainEventModel(destination), _originContext.Origin));
            }
            
        }

        /// <summary>
        /// Syncs the record's category condition with the first category entry in the updater list
        /// and returns true when anything changed. Any further category entries are ignored.
        /// </summary>
        private bool UpdateCategoryConditions(List<TicketVisibilityConditionsBaseUpdater> conditionsUpdater, TicketVisibilitySettings updated)
        {
            // Cast throws if an entry typed as a category condition is not a
            // TicketVisibilityConditionsUpdater<Guid>.
            var categoryConditionsUpdater =
                conditionsUpdater.Where(t => t.ConditionType == typeof(TicketCategoryVisibilityCondition)).Cast<TicketVisibilityConditionsUpdater<Guid>>().ToList();

            var updatedSomething = false;
            if (categoryConditionsUpdater.Any())
            {
                var   updater = categoryConditionsUpdater.First();
                var current = (TicketCategoryVisibilityCondition)updated.Conditions.OfType<TicketCategoryVisibilityCondition>().FirstOrDefault();
                if (current != null)
                {                   
                    if (current.Operator != updater.Operator)
                    {
                        current.Operator = updater.Operator;
                        updatedSomething = true;
                    }

                    // Both sides are sorted, so the comparison sees only which ids are present and
                    // how often, not their order.
                    var currentGroupIds = current.Categories.Select(c => c.Id).OrderBy(c => c).ToList();
                    var newCategoryIds  = updater.Ids.OrderBy(c => c);
                    if (!currentGroupIds.SequenceEqual(newCategoryIds))
                    {
                        updatedSomething = true;
                        // Removes categories whose id is current but not new, then adds ids that
                        // are new but not current, loading each one with Get. For example, current
                        // A,B and new B,C removes A and adds C. Because Except drops duplicates,
                        // new A,A against current A is flagged as changed but alters nothing.
                        foreach (var userGroup in current.Categories.Where(g => currentGroupIds.Except(newCategoryIds).Any(x => x == g.Id)).ToList())
                        {
                            current.Categories.Remove(userGroup);
                        }

                        foreach (var groupId in newCategoryIds.Except(currentGroupIds))
                        {
                            current.Categories.Add(_categoryRepository.Get(groupId));
                        }
                    }                    
                }
                else
                {
                    // Without an existing condition, a new one gets a fresh id and takes those
                    // categories from GetAll whose id is listed. A listed id with no matching
                    // category is left out.
                    updated.Conditions.Add(new TicketCategoryVisibilityCondition
                    {
                        Id = Guid.NewGuid(),
                        Operator = updater.Operator,
                        Categories = _categoryRepository.GetAll().Where(g => updater.Ids.Contains(g.Id)).ToList()
                    });
                    updatedSomething = true;
                }
            }
            else
            {
                // When the request has no category entry, any existing category condition is
                // deleted through the repository.
                var categoryCondition = updated.Conditions.OfType<TicketCategoryVisibilityCondition>();
                if (categoryCondition.Any())
                {
                    _ticketVisibilityConditionsRepository.RemoveRange(categoryCondition);
                    updatedSomething = true;
                }                
            }

            return updatedSomething;
        }

        /// <summary>
        /// Uses the same algorithm as UpdateCategoryConditions, applied to requester groups with
        /// int ids and loading the groups from the local user group repository.
        /// </summary>
        private bool UpdateGroupConditions(List<TicketVisibilityConditionsBaseUpdater> conditionsUpdater, TicketVisibilitySettings updated)
        {
            // Cast throws if a group-typed entry is not a TicketVisibilityConditionsUpdater<int>.
            var groupConditionsUpdater =
                conditionsUpdater.Where(t => t.ConditionType == typeof(TicketRequesterGroupVisibilityCondition)).Cast<TicketVisibilityConditionsUpdater<int>>().ToList();

            var updatedSomething = false;
            if (groupConditionsUpdater.Any())
            {
                var updater = groupConditionsUpdater.First();
                var current = (TicketRequesterGroupVisibilityCondition)updated.Conditions.OfType<TicketRequesterGroupVisibilityCondition>().FirstOrDefault();
                if (current != null)
                {                   
                    if (current.Operator != updater.Operator)
                    {
                        current.Operator = updater.Operator;
                        updatedSomething = true;
                    }

                    var currentGroupIds = current.Groups.Select(g => g.Id).OrderBy(c => c).ToList();
                    var newGroupIds     = updater.Ids.OrderBy(c=>c);
                    // For example, current groups 2,5 against new ids 5,7 differ, so group 2 is
                    // removed and group 7 is loaded and added.
                    if (!currentGroupIds.SequenceEqual(newGroupIds))
                    {
                        updatedSomething = true;
                        foreach (var userGroup in current.Groups.Where(g => currentGroupIds.Except(newGroupIds).Any(x => x == g.Id)).ToList())
                        {
                            current.Groups.Remove(userGroup);
                        }

                        foreach (var groupId in newGroupIds.Except(currentGroupIds))
                        {
                            updatedSomething = true;
                            current.Groups.Add(_localUserGroupRepository.Get(groupId));
                        }
                    }                    
                }
                else
                {
                    // A new condition contains only groups that exist in the repository; a listed
                    // id with no matching group is left out.
                    updated.Conditions.Add(new TicketRequesterGroupVisibilityCondition
                    {
                        Id = Guid.NewGuid(),
                        Operator = updater.Operator,
                        Groups = _localUserGroupRepository.GetAll().Where(g => updater.Ids.Contains(g.Id)).ToList()
                    });
                    updatedSomething = true;
                }
            }
            else
            {
                // When the request has no group entry, every existing requester group condition is
                // deleted.
                var groupCondition = updated.Conditions.OfType<TicketRequesterGroupVisibilityCondition>();
                if (groupCondition.Any())
                {
                    _ticketVisibilityConditionsRepository.RemoveRange(groupCondition);
                    updatedSomething = true;
                }
            }

            return updatedSomething;
        }
    }
}
