/*
 * Stores, looks up, deletes and edits helpdesk tickets through the ticket context. Every change is
 * recorded twice: as a ticket event added to the ticket's own Events list, and as a domain event
 * raised on the event bus. Add checks a new ticket, stores it and registers its people as
 * watchers, while Delete marks the ticket deleted through the ticket's own Delete. Lookups come in
 * pairs: one hides tickets marked Deleted and one returns them too. Update applies only the parts
 * of a TicketUpdater flagged NeedsUpdate, in a fixed order, and adds the collected events to the
 * ticket only at the end. No method here calls a save on the context.
 */
namespace Tallarel.Helpdesk.Tickets
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Utils.Time;
    using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
    using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
    using Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets;
    using Tallarel.Helpdesk.Tickets.Extensions;
    using Tallarel.Helpdesk.Users;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using Tallarel.Helpdesk.DomainCore;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.Tickets.DomainEvents;
    using Tallarel.Helpdesk.DomainCore.Repository;
    using Tallarel.nVision.Web.DomainCore.Repository;
    using Tallarel.nVision.Web.Exceptions;
    using HelpDesk.Domain;

    /// <summary>
    /// Implements both the plain and the with-deleted repository interfaces. The Get and filter
    /// methods that share a signature are explicit interface implementations, so which one runs
    /// depends on the interface the caller holds.
    /// </summary>
    public class TicketRepository : ITicketRepository, ITicketRepositoryWithDeleted
    {
        private readonly ITicketContext _ticketContext;
        private readonly IEventBus _eventBus;
        /// <summary>
        /// Supplies the Origin stamped on every ticket event and domain event. Update also reads
        /// its Type to relax the assignee role check and to decide whether the acting user becomes
        /// a watcher.
        /// </summary>
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Used only in Update, to turn a related device id into a device.
        /// </summary>
        private readonly IDeviceRepository _deviceRepository;
        private readonly IWatcherService _watcherService;
        private readonly IUserService _userService;

        public TicketRepository(ITicketContext ticketContext, IEventBus eventBus, IOriginContext originContext, IDeviceRepository deviceRepository, IWatcherService watcherService, IUserService userService)
        {
            _ticketContext = ticketContext;
            _eventBus = eventBus;
            _originContext = originContext;
            _deviceRepository = deviceRepository;
            _watcherService = watcherService;
            _userService = userService;
        }

        /// <summary>
        /// A creator, requester or assignee may be null, but one that is present must be activated
        /// and not deleted. Subject, category and priority must be present, and category and
        /// priority must not be deleted. A failed check throws before anything is added to the
        /// context or any event is raised.
        /// </summary>
        public void Add(Ticket newTicket)
        {
            //validate
            Require.IsTrue(newTicket.CreatorUser is null || (!newTicket.CreatorUser.Deleted && newTicket.CreatorUser.Activated), () => new ArgumentException<Ticket>("Creator invalid", ExceptionType.TicketCreatorInvalid));

            Require.IsTrue(newTicket.Requester is null || (!newTicket.Requester.Deleted && newTicket.Requester.Activated), () => new ArgumentException<Ticket>("Requester invalid", ExceptionType.RequesterInvalid));
            Require.NotEmpty(newTicket.Subject, () => new ArgumentNullException<Ticket>("ticket subject is null or empty", ExceptionType.TicketSubjectEmpty));
            Require.NotEmpty(newTicket.Category, () => new ArgumentNullException<Ticket>("ticket category cannot be null", ExceptionType.TicketCategoryNull));
            Require.IsFalse(newTicket.Category.Deleted, () => new ArgumentException<Ticket>("Category deleted", ExceptionType.TicketCategoryDeleted));
            Require.NotEmpty(newTicket.Priority, () => new ArgumentNullException<Ticket>("ticket priority cannot be null", ExceptionType.TicketPriorityNull));
            Require.IsFalse(newTicket.Priority.Deleted, () => new ArgumentException<Ticket>("Priority deleted", ExceptionType.TicketPriorityDeleted));

            // An assignee also must not have the EndUser helpdesk role. Unlike Update, Add makes
            // no exception here for an NVision origin.
            Require.IsTrue(newTicket.Assignee is null || newTicket.Assignee.UserRoleHd != Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser, () => new ArgumentException<Ticket>("Assignee user roleHd must be Admin or Agent", ExceptionType.AssigneeRoleEnduser));
            Require.IsTrue(newTicket.Assignee is null || (!newTicket.Assignee.Deleted && newTicket.Assignee.Activated), () => new ArgumentException<Ticket>("Assignee invalid", ExceptionType.AssigneeInvalid));

            _ticketContext.Tickets.Add(newTicket);
            // The created event is built first so that the TicketAdded domain event can carry its
            // Id. The bus is triggered before the event is added to the ticket.
            var e = new DomainModel.TicketEvents.TicketCreatedEvent(_originContext.Origin, newTicket);
            _eventBus.Trigger(new DomainEvents.TicketAdded(newTicket, _originContext.Origin, e.Id));
            newTicket.Events.Add(e);


            // Each distinct non-null person among assignee, requester and creator becomes a
            // watcher once. Distinct runs before the null filter, so two empty roles collapse into
            // one null, which is then dropped. The same user object filling two roles is also
            // added only once.
            new[] { newTicket.Assignee, newTicket.Requester, newTicket.CreatorUser}.Distinct().Where(u => u != null).ToList().ForEach(u => {
                this._watcherService.Add(newTicket, u, false);
            });


            // A ticket created with an approval result already set also gets an
            // approval-path-added event. The bus is told that a path was added with no final
            // decision yet.
            if (newTicket.ApprovalDecisionResult.HasValue)
            {
                var approvalPathAddedEvent = new DomainModel.TicketEvents.TicketApprovalPathAddedEvent(_originContext.Origin, newTicket);
                newTicket.Events.Add(approvalPathAddedEvent);

                _eventBus.Trigger(new TicketApprovePathEvent(approvalPathAddedEvent.Id, TicketApprovePathEventTypeEnum.Added, finalDecisionTicketEventId: null, origin: _originContext.Origin));
            }
        }

        /// <summary>
        /// The lookup hides deleted tickets, so deleting an unknown or already deleted id throws
        /// NotFoundException. The origin is read once so that the domain event and the stored
        /// TicketDeletedEvent carry the same one.
        /// </summary>
        public void Delete(Guid id)
        {
            var ticket = ((IReadingRepository<Guid, Ticket>)this).Get(id);
            var origin = _originContext.Origin;

            ticket.Delete();
            this._eventBus.Trigger(new TicketRemoved(ticket.Id, ticket.DisplayId, origin));
            ticket.Events.Add(new DomainModel.TicketEvents.TicketDeletedEvent(origin, ticket));
        }

        /// <summary>
        /// Finds the ticket by primary key. A ticket marked Deleted is reported as not found, just
        /// like a missing one.
        /// </summary>
        Ticket IReadingRepository<Guid, Ticket>.Get(Guid pkey)
        {
            var ticket = _ticketContext.Tickets.Find(pkey);
            if (ticket is null || ticket.Deleted)
            {
                throw new NotFoundException<Ticket>(pkey, ExceptionType.TicketNotFound);
            }
            return ticket;
        }

        /// <summary>
        /// Same lookup as the plain Get, but a deleted ticket is returned and only a missing one
        /// throws.
        /// </summary>
        Ticket IReadingRepositoryWithDeleted<Guid, Ticket>.Get(Guid pkey)
        {
            var ticket = _ticketContext.Tickets.Find(pkey);
            if (ticket is null)
            {
                throw new NotFoundException<Ticket>(pkey, ExceptionType.TicketNotFound);
            }
            return ticket;
        }

        /// <summary>
        /// Public twin of the with-deleted Get, which callers can use without casting to the
        /// interface.
        /// </summary>
        public Ticket GetWithDeleted(Guid pKey)
        {
            var ticket = _ticketContext.Tickets.Find(pKey);
            if (ticket == null)
            {
                throw new NotFoundException<Ticket>(pKey, ExceptionType.TicketNotFound);
            }
            return ticket;
        }

        /// <summary>
        /// Applies the caller's filters through the with-deleted version, then adds the not-deleted
        /// condition.
        /// </summary>
        IQueryable<Ticket> IFilteringRepository<Ticket>.Get(IEnumerable<System.Linq.Expressions.Expression<Func<Ticket, bool>>> filters)
        {
            return ((IFilteringRepositoryWithDeleted<Ticket>)this).Get(filters).Where(ticket => !ticket.Deleted);
        }

        /// <summary>
        /// Chains each filter as a further Where, so a ticket must match all of them. An empty
        /// sequence of filters returns every ticket, deleted ones included. The query is only built
        /// here, not run.
        /// </summary>
        IQueryable<Ticket> IFilteringRepositoryWithDeleted<Ticket>.Get(IEnumerable<System.Linq.Expressions.Expression<Func<Ticket, bool>>> filters)
        {
            return filters.Aggregate(_ticketContext.Tickets.AsQueryable(), (current, filter) => current.Where(filter));
        }

        /// <summary>
        /// Looks up by the DisplayId instead of the Guid key. The Deleted check comes after the
        /// query, so SingleOrDefault throws if more than one row has that DisplayId, counting
        /// deleted rows.
        /// </summary>
        public Ticket Get(int displayId)
        {
            var matchedTicket = _ticketContext.Tickets.SingleOrDefault(t => t.DisplayId == displayId);

            if (matchedTicket is null || matchedTicket.Deleted)
            {
                throw new NotFoundException<Ticket>(displayId);
            }
            return matchedTicket;
        }

        /// <summary>
        /// Returns non-deleted tickets ordered by DisplayId. The with-deleted variant returns the
        /// context's set as it is, unordered.
        /// </summary>
        public IQueryable<Ticket> GetAll()
        {
            return this.GetAllWithDeleted().Where(t => !t.Deleted).OrderBy(ticket => ticket.DisplayId);
        }

        public IQueryable<Ticket> GetAllWithDeleted()
        {
            return _ticketContext.Tickets;
        }

        /// <summary>
        /// Returns null instead of throwing when nothing matches. The ticket is loaded with
        /// AsNoTracking, so the context does not track changes made to it. Deleted rows are
        /// filtered out before SingleOrDefault, so only non-deleted tickets need a unique
        /// DisplayId.
        /// </summary>
        public Ticket SingleOrDefaultAsNoTracking(int displayId)
        {
            return _ticketContext.Tickets.AsNoTracking().Where(t => !t.Deleted).SingleOrDefault(t => t.DisplayId == displayId);
        }

        /// <summary>
        /// A lookup by key that does not throw and treats a deleted ticket as absent. When it
        /// returns false, ticket is null.
        /// </summary>
        public bool TryGet(Guid pkey, out Ticket ticket)
        {
            ticket = _ticketContext.Tickets.Where(t => !t.Deleted).SingleOrDefault(t => t.Id == pkey);
            return ticket != null;
        }

        /// <summary>
        /// Within a section the new value is usually assigned even when it equals the old one, but
        /// an event is produced only when the value really differs. Categories, priorities,
        /// assignees and devices are compared by Id. Domain events for subject, status, category,
        /// priority, assignee and requester are triggered as each change is applied. Ticket events
        /// are gathered in updatedEvents and added to the ticket only at the end.
        /// </summary>
        public IEnumerable<DomainModel.TicketEvents.TicketEvent> Update(TicketUpdater updater)
        {
            var existing = ((IReadingRepository<Guid, Ticket>)this).Get(updater.Id);
            // Any update to a closed ticket is refused, including one that would reopen it. The
            // check uses the status before this update.
            Require.IsFalse<TicketClosedException>(existing.Status == TicketStatus.Closed, () => new TicketClosedException("cannot update closed ticket"));

            var updatedEvents = new List<DomainModel.TicketEvents.TicketEvent>();

            if (updater.Subject.NeedsUpdate)
            {
                // The subject check runs only when a new subject is supplied, so an update that
                // leaves the subject alone never fails on it.
                Require.NotEmpty(updater.Subject.NewValue, () => new ArgumentNullException<Ticket>("ticket subject is null or empty", ExceptionType.TicketSubjectEmpty));
                var oldSubject = existing.Subject;
                existing.Subject = updater.Subject.NewValue;

                if (oldSubject != existing.Subject)
                {
                    var e = new DomainModel.TicketEvents.TicketSubjectChangedEvent(_originContext.Origin, existing, oldSubject);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketSubjectChanged(existing.Id, _originContext.Origin, existing.Subject, oldSubject, e));
                }
            }


            if (updater.Description.NeedsUpdate)
            {
                var oldDescription = existing.GetDescription();
                // The description is stored with search phrases taken from the new text. The
                // images are replaced whenever the description is flagged, even if the text ends
                // up unchanged and no event is recorded.
                existing.SetDescription(updater.Description.NewValue, updater.Description.NewValue.ExtractSearchPhrases());
                existing.ReplaceImages(updater.Images);
                if (oldDescription != existing.GetDescription())
                {
                    updatedEvents.Add(new DomainModel.TicketEvents.TicketDescriptionChangedEvent(_originContext.Origin, existing, oldDescription));
                }
            }


            if (updater.Status.NeedsUpdate)
            {
                // Update can never move a ticket back to New.
                Require.IsFalse(updater.Status.NewValue == TicketStatus.New, () => new ArgumentException<Ticket>("cannot update ticket status to 'New'", ExceptionType.UpdateTicketStatusToNew));
                var oldStatus = existing.Status;
                existing.Status = updater.Status.NewValue;

                if (oldStatus != existing.Status)
                {
                    var e = new DomainModel.TicketEvents.TicketStatusChangedEvent(_originContext.Origin, existing, oldStatus);
                    // StartDate is set the first time the status really changes, whatever the new
                    // status is, and then kept. For example, a New ticket moved to another status
                    // takes the event's creation date as StartDate, and closing it later leaves
                    // that date alone.
                    existing.StartDate = existing.StartDate ?? e.CreationDate;
                    if (existing.Status == TicketStatus.Closed && oldStatus != TicketStatus.Closed)
                    {
                        // The closing comment is itself a ticket event and goes into this update's
                        // events. The comment-added domain event lists the current watchers, or
                        // passes null if Watchers is null.
                        if (updater.CommentOnTicketClosed.NeedsUpdate)
                        {
                            updatedEvents.Add(updater.CommentOnTicketClosed.NewValue);
                            _eventBus.Trigger(new TicketCommentAdded(existing.Id, updater.CommentOnTicketClosed.NewValue.Id, _originContext.Origin, existing.Watchers?.Select(u => new DomainModel.DomainEvents.UserOrigin(u)).ToArray()));
                        }

                        // A pending approval cannot stay open on a closed ticket, so it becomes
                        // NoDecision; any other approval result is kept.
                        if (existing.ApprovalDecisionResult != null)
                        {
                            if (existing.ApprovalDecisionResult.Value == DomainModel.Approvals.ApprovalResultType.Pending)
                            {
                                existing.ApprovalDecisionResult = DomainModel.Approvals.ApprovalResultType.NoDecision;
                            }
                        }
                        // Like StartDate, FinishDate keeps an earlier value if one exists.
                        existing.FinishDate = existing.FinishDate ?? e.CreationDate;
                    }
                    // The status event is added after the closing comment, so the comment comes
                    // first in the returned list.
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketStatusChanged(existing.Id, _originContext.Origin, existing.Status, oldStatus, e));
                }
            }


            if (updater.Category.NeedsUpdate)
            {
                Require.NotEmpty(updater.Category.NewValue, () => new ArgumentNullException<Ticket>("ticket category cannot be null", ExceptionType.TicketCategoryNull));
                Require.IsFalse(updater.Category.NewValue.Deleted, () => new ArgumentException<Ticket>("Category deleted", ExceptionType.TicketCategoryDeleted));
                var oldCategory = existing.Category;
                existing.Category = updater.Category.NewValue;
                // Categories are compared by Id, so assigning a different object for the same
                // category raises no event.
                if (oldCategory.Id != updater.Category.NewValue.Id)
                {
                    var e = new DomainModel.TicketEvents.TicketCategoryChangedEvent(_originContext.Origin, existing, oldCategory);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketCategoryChanged(existing.Id, _originContext.Origin, existing.Category, oldCategory, e));
                }
            }


            if (updater.Priority.NeedsUpdate)
            {
                Require.NotEmpty(updater.Priority.NewValue, () => new ArgumentNullException<Ticket>("ticket priority cannot be null", ExceptionType.TicketPriorityNull));
                Require.IsFalse(updater.Priority.NewValue.Deleted, () => new ArgumentException<Ticket>("Priority deleted", ExceptionType.TicketPriorityDeleted));
                var oldPriority = existing.Priority;
                existing.Priority = updater.Priority.NewValue;
                // Compared by Id, as with categories.
                if (oldPriority.Id != existing.Priority.Id)
                {
                    var e = new DomainModel.TicketEvents.TicketPriorityChangedEvent(_originContext.Origin, existing, oldPriority);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketPriorityChanged(existing.Id, _originContext.Origin, existing.Priority, oldPriority, e));
                }
            }


            if (updater.Assignee.NeedsUpdate)
            {
                // A new assignee with the EndUser role is refused unless the origin is NVision.
                // Clearing the assignee with null is always allowed.
                Require.IsTrue(_originContext.Origin.Type == DomainModel.OriginType.NVision || updater.Assignee.NewValue is null || updater.Assignee.NewValue.UserRoleHd != Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser, () => new ArgumentException<Ticket>("Assignee user roleHd must be Admin or Agent", ExceptionType.AssigneeRoleEnduser));

                var oldAssignee = existing.Assignee;
                existing.Assignee = updater.Assignee.NewValue;

                // Only one of the three checks below can match. A first assignee raises
                // TicketAssigneeSet, clearing raises TicketAssigneeRemoved, and a switch to
                // another Id raises TicketAssigneeChanged. Setting the same assignee again raises
                // nothing.
                if (oldAssignee is null && existing.Assignee != null)
                {
                    var e = new DomainModel.TicketEvents.TicketAssigneeChangedEvent(_originContext.Origin, existing, oldAssignee);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketAssigneeSet(_originContext.Origin, existing.Id, existing.Assignee.Id, e));
                }

                if (oldAssignee != null && existing.Assignee == null)
                {
                    var e = new DomainModel.TicketEvents.TicketAssigneeChangedEvent(_originContext.Origin, existing, oldAssignee);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketAssigneeRemoved(_originContext.Origin, existing.Id, oldAssignee.Id, e));
                }

                if (oldAssignee != null && existing.Assignee != null && oldAssignee.Id != existing.Assignee.Id)
                {
                    var e = new DomainModel.TicketEvents.TicketAssigneeChangedEvent(_originContext.Origin, existing, oldAssignee);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketAssigneeChanged(_originContext.Origin, existing.Id, existing.Assignee.Id, oldAssignee.Id, e));
                }

                // The current assignee is added as a watcher whenever this section runs, even when
                // nothing changed.
                if (existing.Assignee != null)
                {
                    _watcherService.Add(existing, existing.Assignee, false);
                }
            }


            if (updater.Requester.NeedsUpdate)
            {
                // Unlike the assignee, the requester cannot be cleared: null is refused.
                Require.NotEmpty(updater.Requester.NewValue, () => new ArgumentNullException<Ticket>("ticket requester cannot be null", ExceptionType.RequesterNull));

                var oldRequester = existing.Requester;
                existing.Requester = updater.Requester.NewValue;
                // An event is raised when there was no requester before or when the Id differs. In
                // the first case the old Id passed on is null.
                if (oldRequester is null || oldRequester.Id != existing.Requester.Id)
                {
                    var e = new DomainModel.TicketEvents.TicketRequesterChangedEvent(_originContext.Origin, existing, oldRequester);
                    updatedEvents.Add(e);
                    _eventBus.Trigger(new TicketRequesterChanged(_originContext.Origin, existing.Id, existing.Requester.Id, oldRequester?.Id, e));
                }

                // The requester is made a watcher whenever this section runs.
                _watcherService.Add(existing, existing.Requester, false);
            }

            if (updater.RelatedDeviceId.NeedsUpdate)
            {
                var oldRelatedDevice = existing.RelatedDevice;
                // A null id clears the device; otherwise the device repository resolves the id.
                var newRelatedDevice = updater.RelatedDeviceId.NewValue is null ? null : _deviceRepository.Get(updater.RelatedDeviceId.NewValue.Value);
                existing.RelatedDevice = newRelatedDevice;
                // Raises an event when a device is set, cleared or swapped for one with another
                // Id. An old and new device with the same Id raise nothing, and going from none to
                // a device raises one.
                if ((oldRelatedDevice is null && newRelatedDevice != null) || (oldRelatedDevice != null && newRelatedDevice == null) || (oldRelatedDevice != null && newRelatedDevice != null && oldRelatedDevice.Id != newRelatedDevice.Id))
                {
                    updatedEvents.Add(new DomainModel.TicketEvents.TicketRelatedDeviceChangedEvent(_originContext.Origin, existing, newRelatedDevice, oldRelatedDevice));
                }

            }


            if (updater.WorkingTime.NeedsUpdate)
            {
                // Any value above -1 passes, so zero is accepted and negative values are refused.
                Require.IsTrue(updater.WorkingTime.NewValue > -1, () => new ArgumentException<Ticket>("Working time must be greater than or equal zero", ExceptionType.WorkingTimeLessThanZero));
                var oldWorkingTime = existing.WorkingTime;
                existing.WorkingTime = updater.WorkingTime.NewValue;
                if (oldWorkingTime != existing.WorkingTime)
                {
                    updatedEvents.Add(new DomainModel.TicketEvents.TicketWorkingTimeChangedEvent(_originContext.Origin, existing, oldWorkingTime));
                }
            }


            if (updater.CustomFields.NeedsUpdate)
            {
                // The form comes from the ticket's category as it is now, so a category changed
                // earlier in this same update supplies its own form. If the category has no form,
                // any custom field update is rejected.
                var customFieldForm = existing.Category.CustomFieldForm;

                Require.NotEmpty(customFieldForm, () => new ArgumentException<Ticket>("Ticket category don't have custom field form", ExceptionType.CustomFieldInvalid));

                // Only form items of type CustomField count. Every submitted field must match one
                // of their ids, and the error message names each field that does not.
                var customFieldFormItems = customFieldForm.Items.Where(x => x.Type == DomainModel.CustomFieldForms.CustomFieldFormItemType.CustomField).Select(x => x.CustomFieldId).ToArray();

                Require.IsFalse(
                    updater.CustomFields.NewValue.Any(x => !customFieldFormItems.Contains(x.CustomFieldId)),
                    () => new ArgumentException<Ticket>(
                        $"Custom fields: " +
                        string.Join(",",
                            updater.CustomFields.NewValue.Where(x => !customFieldFormItems.Contains(x.CustomFieldId)).Select(x => x.CustomField.Name)) +
                        $" are not connected to form: {customFieldForm.Name}", ExceptionType.CustomFieldInvalid));

                // UpdateFields yields lazily, so the ticket's fields are actually changed only
                // when AddRange enumerates it here.
                updatedEvents.AddRange(UpdateFields(updater.CustomFields.NewValue, existing));
            }


            if (updater.FixedAssets.NeedsUpdate)
            {
                // The diff compares fixed asset ids. Assets in the new list but not on the ticket
                // are added, ticket assets missing from the new list are removed, and assets in
                // both are left untouched.
                if (existing.TicketAssets == null)
                {
                    existing.TicketAssets = new List<DomainModel.Tickets.TicketAsset>();
                }
                var oldTicketAssets = existing.TicketAssets.ToList();
                var oldAssetIds = oldTicketAssets.Select(a => a.FixedAssetId).ToHashSet();
                var newAssets = updater.FixedAssets.NewValue;
                var newAssetIds = newAssets.Select(a => a.Id).ToHashSet();
                // All added-asset and removed-asset events of this update share this one
                // timestamp.
                var now = SystemTime.UtcNow;

                foreach (var addedAsset in newAssets.Where(a => !oldAssetIds.Contains(a.Id)).ToList())
                {
                    // A new asset's index is the count at that moment. For example, with old
                    // assets A and B and new assets B and C, C gets index 2, then A is removed,
                    // leaving B and C.
                    var ticketAsset = new DomainModel.Tickets.TicketAsset(existing, addedAsset, existing.TicketAssets.Count);
                    existing.TicketAssets.Add(ticketAsset);
                    updatedEvents.Add(new DomainModel.TicketEvents.TicketAssets.TicketAssetAddedEvent(this._originContext.Origin, existing, addedAsset.Id, now));
                }

                // Removals are picked from the snapshot of the old list, so assets added just
                // above are never removed again.
                foreach (var removedTicketAsset in oldTicketAssets.Where(a => !newAssetIds.Contains(a.FixedAssetId)).ToList())
                {
                    existing.TicketAssets.Remove(removedTicketAsset);
                    updatedEvents.Add(new DomainModel.TicketEvents.TicketAssets.TicketAssetDeletedEvent(_originContext.Origin, existing, removedTicketAsset.FixedAssetId, now));
                }
            }


            // With no real changes the method returns early. No events are added, the last update
            // date is not touched, the acting user is not made a watcher and TicketUpdated is not
            // raised.
            if (!updatedEvents.Any())
            {
                return Enumerable.Empty<DomainModel.TicketEvents.TicketEvent>();
            }

            foreach (var @event in updatedEvents)
            {
                existing.Events.Add(@event);
            }

            existing.UpdateLastUpdateDate();
            // For a user origin, the acting user is loaded and made a watcher, except when this
            // update sets the status to Closed.
            if (_originContext.Origin.Type == DomainModel.OriginType.User)
            {
                if (!updater.Status.NeedsUpdate || updater.Status.NewValue != TicketStatus.Closed)
                {
                    var originUser = _userService.Get(_originContext.Origin.User.Id);
                    _watcherService.Add(existing, originUser, false);
                }
            }
            // TicketUpdated carries the ids of all collected events except those of type
            // TicketDeleted.
            _eventBus.Trigger(new TicketUpdated(existing, _originContext.Origin, updatedEvents.Where(x => x.Type != DomainModel.TicketEvents.TicketEventType.TicketDeleted).Select(e => e.Id)));

            return updatedEvents;
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the result is enumerated. Each submitted
        /// field is matched to the ticket's field with the same CustomFieldId.
        /// </summary>
        private IEnumerable<DomainModel.TicketEvents.TicketEvent> UpdateFields(TicketCustomField[] modelFields, Ticket entity)
        {
            // A ticket without a field list gets an empty one, so new fields can be added to it.
            if (entity.TicketCustomFields is null)
            {
                entity.TicketCustomFields = new List<TicketCustomField>();
            }

            var now = SystemTime.UtcNow;

            foreach (var modelField in modelFields)
            {
                var field = entity.TicketCustomFields.FirstOrDefault(x => x.CustomFieldId == modelField.CustomFieldId);
                // A field not yet on the ticket is added only when it holds a value, and it is the
                // submitted object itself that is added. Its event has no old value. An empty new
                // field is skipped without an event.
                if (field is null)
                {
                    if (!modelField.IsEmpty())
                    {
                        entity.TicketCustomFields.Add(modelField);
                        yield return new DomainModel.TicketEvents.TicketCustomFieldValueChangedEvent(_originContext.Origin, entity, now, modelField.CustomField, modelField.ToStringValue(), null);
                    }
                    continue;
                }

                // The old value is read as a string before Update changes the field. Update's
                // return value decides whether a change event is yielded.
                var oldValue = field.ToStringValue();
                if (field.Update(modelField))
                {
                    yield return new DomainModel.TicketEvents.TicketCustomFieldValueChangedEvent(_originContext.Origin, entity, now, modelField.CustomField, modelField.ToStringValue(), oldValue);
                }
            }
        }
    }
}
