/*
 * Builds ticket history events that share one ticket id, one mapped user id and one event date,
 * all fixed at construction. Each public method gets a new event of its concrete type from
 * CreateTicketEvent, with the common fields filled in. It then sets the old and new values or
 * content specific to that event. The date is moved to just after the ticket's creation when it
 * would precede it, and is capped at the current UTC time when each event is built.
 */
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using System;
using System.Linq;
using static Tallarel.Helpdesk.InitialMigration.WriteModel.Ticket;

namespace Tallarel.Helpdesk.InitialMigration.Services.TicketEventMigration;

public class TicketEventFactory
{
    private readonly DateTime _eventDate;
    private readonly Guid _ticketId;
    private readonly int _userId;

    /// <summary>
    /// One factory serves a single ticket, user and date, so events for another moment or user need
    /// another factory.
    /// </summary>
    public TicketEventFactory(Ticket currentTicket, int mappedUserId, DateTime eventDate)
    {
        _ticketId = currentTicket.Id;
        _userId = mappedUserId;

        _eventDate = eventDate;
        // An event dated before its ticket is moved 1 ms past the ticket's creation, so history
        // never starts before the ticket. For example, a ticket created at 10:00:00.000 with an
        // event dated 09:59 gets 10:00:00.001.
        if (_eventDate < currentTicket.CreationDate)
        {
            _eventDate = currentTicket.CreationDate.AddMilliseconds(1);
        }
    }

    public TicketAssigneeChangedEvent CreateTicketAssigneeChangedEvent(int? newAssigneeId, int? oldAssigneeId,
        string newAssigneeFullName, string oldAssigneeFullName)
    {
        var ticketEvent = CreateTicketEvent<TicketAssigneeChangedEvent>(TicketEventType.AssigneeChanged);
        ticketEvent.NewAssigneeId = newAssigneeId;
        ticketEvent.OldAssigneeId = oldAssigneeId;
        ticketEvent.NewAssigneeFullName = newAssigneeFullName;
        ticketEvent.OldAssigneeFullName = oldAssigneeFullName;
        return ticketEvent;
    }

    public TicketCategoryChangedEvent CreateTicketCategoryChangedEvent(Guid? newCategoryId, Guid? oldCategoryId,
        string newCategoryName, string oldCategoryName)
    {
        var ticketEvent = CreateTicketEvent<TicketCategoryChangedEvent>(TicketEventType.CategoryChanged);
        ticketEvent.NewCategoryId = newCategoryId;
        ticketEvent.OldCategoryId = oldCategoryId;
        ticketEvent.NewCategoryName = newCategoryName;
        ticketEvent.OldCategoryName = oldCategoryName;
        return ticketEvent;
    }

    public TicketCommentAddedEvent CreateTicketCommentAddedEvent(string content)
    {
        var ticketEvent = CreateTicketEvent<TicketCommentAddedEvent>(TicketEventType.CommentAdded);
        ticketEvent.Content = content;
        // Comments created here are never marked internal.
        ticketEvent.IsInternal = false;
        return ticketEvent;
    }

    public TicketCreatedEvent CreateTicketCreatedEvent(string subject)
    {
        var ticketEvent = CreateTicketEvent<TicketCreatedEvent>(TicketEventType.Created);
        ticketEvent.Subject = subject;
        return ticketEvent;
    }

    /// <summary>
    /// Only the common fields are set; the event type alone records the migration.
    /// </summary>
    public TicketMigratedEvent CreateTicketMigratedEvent()
    {
        return CreateTicketEvent<TicketMigratedEvent>(TicketEventType.Migrated);
    }

    public TicketPriorityChangedEvent CreateTicketPriorityChangedEvent(Guid? newPriorityId, Guid? oldPriorityId,
        string newPriorityName, string oldPriorityName)
    {
        var ticketEvent = CreateTicketEvent<TicketPriorityChangedEvent>(TicketEventType.PriorityChanged);
        ticketEvent.NewPriorityId = newPriorityId;
        ticketEvent.OldPriorityId = oldPriorityId;
        ticketEvent.NewPriorityName = newPriorityName;
        ticketEvent.OldPriorityName = oldPriorityName;
        return ticketEvent;
    }

    public TicketRelatedDeviceChangedEvent CreateTicketRelatedDeviceChangedEvent(string newRelatedDeviceId,
        string oldRelatedDeviceId,
        string newRelatedDeviceName, string oldRelatedDeviceName)
    {
        var ticketEvent = CreateTicketEvent<TicketRelatedDeviceChangedEvent>(TicketEventType.RelatedDeviceChanged);
        ticketEvent.NewRelatedDeviceId = newRelatedDeviceId;
        ticketEvent.OldRelatedDeviceId = oldRelatedDeviceId;
        ticketEvent.NewRelatedDeviceName = newRelatedDeviceName;
        ticketEvent.OldRelatedDeviceName = oldRelatedDeviceName;
        return ticketEvent;
    }

    public TicketStatusChangedEvent CreateTicketStatusChangedEvent(TicketStatus? newStatus, TicketStatus? oldStatus)
    {
        var ticketEvent = CreateTicketEvent<TicketStatusChangedEvent>(TicketEventType.StatusChanged);
        ticketEvent.NewStatus = newStatus;
        ticketEvent.OldStatus = oldStatus;
        return ticketEvent;
    }

    public TicketSubjectChangedEvent CreateTicketSubjectChangedEvent(string newSubject, string oldSubject)
    {
        var ticketEvent = CreateTicketEvent<TicketSubjectChangedEvent>(TicketEventType.SubjectChanged);
        ticketEvent.NewSubject = newSubject;
        ticketEvent.OldSubject = oldSubject;
        return ticketEvent;
    }

    public TicketWorkingTimeChangedEvent CreateTicketWorkingTimeChangedEvent(int? newWorkingTime, int? oldWorkingTime)
    {
        var ticketEvent = CreateTicketEvent<TicketWorkingTimeChangedEvent>(TicketEventType.WorkingTimeChanged);
        ticketEvent.NewWorkingTime = newWorkingTime;
        ticketEvent.OldWorkingTime = oldWorkingTime;
        return ticketEvent;
    }

    /// <summary>
    /// The new() constraint lets every concrete event type be built here with the shared fields.
    /// Each event gets a fresh Guid and is flagged as affecting the end user's last update date.
    /// </summary>
    private T CreateTicketEvent<T>(
        TicketEventType typeEnum) where T : TicketEvent, new()
    {
        T ticketEvent = new();
        ticketEvent.Id = Guid.NewGuid();
        // Takes the earlier of the fixed date and the current UTC time, so a future date is capped
        // at the moment of creation. Events from one factory can therefore differ in date when the
        // fixed date lies ahead of now.
        ticketEvent.CreationDate = new[] { _eventDate, DateTime.UtcNow }.Min();
        ticketEvent.Type = typeEnum;
        ticketEvent.UserId = _userId;
        ticketEvent.AffectsLastUpdateDateForEndUser = true;
        ticketEvent.TicketId = _ticketId;
        return ticketEvent;
    }
}
