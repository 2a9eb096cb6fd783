/*
 * Manages chat rooms in the chat context and announces changes on the event bus. Add and Update
 * refuse to run while chat is disabled in the active modules config. The default reads hide rooms
 * flagged Deleted, and the GetWithDeleted variants include them. Update loads the room, applies
 * manager, title and member changes, and stamps the resulting room events with one shared time. It
 * then publishes a single RoomUpdated, and it flags the room Deleted once it has no members.
 */
namespace Tallarel.Helpdesk.Chat.Rooms;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Core.Domain.Model.Utils.Time;
using nVision.Web.DomainCore;
using nVision.Web.DomainCore.Repository;
using DomainModel.Chat;
using DomainModel.Users;
using Exceptions = nVision.Web.Exceptions;
using Tallarel.Helpdesk.Chat.DomainEvents;
using DomainModel.Chat.RoomEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Users;

public class RoomRepository : IRoomRepository
{
  private readonly IActiveModulesConfig _chatConfig;
  private readonly IChatContext _context;
  private readonly IEventBus _eventBus;
  private readonly IOriginContext _originContext;
  private readonly IUserService _userService;

  public RoomRepository(IChatContext context, IEventBus eventBus, IUserService userService, IOriginContext originContext, IActiveModulesConfig chatConfig)
  {
    _context = context;
    _eventBus = eventBus;
    _userService = userService;
    _originContext = originContext;
    _chatConfig = chatConfig;
  }

  public void Add(Room room)
  {
    Require.IsTrue(_chatConfig.ChatIsEnabled, () => new Exceptions::ForbiddenException("Chat is disabled"));
    Require.NotEmpty<Exceptions::ArgumentException<Room>>(room, () => new Exceptions::ArgumentException<Room>("Room is empty"));
    Require.NotEmpty<Exceptions::ArgumentException<User>>(room.Manager, () => new Exceptions::ArgumentException<User>("Room manager is empty"));
    // Only complaint rooms may have a blank or whitespace title.
    Require.IsFalse<Exceptions::ArgumentException<string>>(string.IsNullOrWhiteSpace(room.Title) && room is not ComplaintRoom, () => new Exceptions::ArgumentException<string>("Room title is empty"));
    this._context.Rooms.Add(room);
    // RoomAdded is triggered right after the room is added to the context.
    this._eventBus.Trigger(new RoomAdded(room, this._originContext.Origin));
  }

  public Room Get(Guid pkey)
  {
    Room room = (_context.Rooms.Include(x => x.Manager).SingleOrDefault(x => x.Id == pkey));
    Require.NotEmpty<Exceptions::NotFoundException<Room>>(room, () => new Exceptions::NotFoundException<Room>(pkey));
    // A room that exists but is flagged Deleted fails the same way as a missing one.
    Require.IsFalse<Exceptions::NotFoundException<Room>>(room.Deleted, () => new Exceptions::NotFoundException<Room>());
    return room;
  }

  public Room GetWithDeleted(Guid pkey)
  {
    Room room = _context.Rooms.Include(x => x.Manager).SingleOrDefault(x => x.Id == pkey);
    Require.NotEmpty<Exceptions::NotFoundException<Room>>(room, () => new Exceptions::NotFoundException<Room>(pkey));
    return room;
  }

  public IOrderedQueryable<Room> Get(IEnumerable<IFilter<Room>> filters = null)
  {
    IQueryable<Room> rooms = (_context.Rooms.Where(x => !x.Deleted));

    if (filters != null)
    {
      rooms = filters.Aggregate(rooms, (current, filter) => current.Where(filter.Filter));
    }
    // Plain rooms sort by title; the complaint overloads below sort by the creation date of their
    // current issue.
    return rooms.OrderBy(r => r.Title);
  }

  public IOrderedQueryable<ComplaintRoom> Get(IEnumerable<IFilter<ComplaintRoom>> filters)
  {
    IQueryable<ComplaintRoom> rooms = (_context.Rooms.OfType<ComplaintRoom>().Where(x => !x.Deleted));

    if (filters != null)
    {
      rooms = filters.Aggregate(rooms, (current, filter) => current.Where(filter.Filter));
    }
    return rooms.OrderBy(r => r.CurrentIssue.CreationDate);
  }

  public IOrderedQueryable<ComplaintRoom> GetWithDeleted(IEnumerable<IFilter<ComplaintRoom>> filters)
  {
    IQueryable<ComplaintRoom> rooms = (_context.Rooms.OfType<ComplaintRoom>());

    if (filters != null)
    {
      rooms = filters.Aggregate(rooms, (current, filter) => current.Where(filter.Filter));
    }
    return rooms.OrderBy(r => r.CurrentIssue.CreationDate);
  }

  public IQueryable<ComplaintRoom> GetAll()
  {
    return _context.Rooms.OfType<ComplaintRoom>().Where(x => !x.Deleted);
  }

  public void Update(RoomUpdater updater)
  {
    Require.IsTrue(_chatConfig.ChatIsEnabled, () => new Exceptions::ForbiddenException("Chat is disabled"));
    var newEvents = new List<RoomEvent>();
    // Uses Get, so updating a deleted or unknown room throws NotFoundException.
    var room = this.Get(updater.Id);
    if (updater.Manager.NeedsUpdate)
    {
      room.Manager = _userService.GetWithDeleted(updater.Manager);
      newEvents.Add(new ManagerChangedEvent(room, _userService.GetWithDeleted(updater.Manager.NewValue)));
    }
    if (updater.Title.NeedsUpdate)
    {
      room.Title = updater.Title;
      newEvents.Add(new TitleChangedEvent(room, updater.Title));
    }
    if (updater.MembersToRemove != null && updater.MembersToRemove.Any())
    {
      // Removals run before additions, and the add list is compared against the members left
      // afterwards. With members {A,B}, remove {B} and add {B,C}, B is removed, and then both B
      // and C are added. Ids that are not members are skipped silently.
      foreach (var memberId in updater.MembersToRemove.ToList())
      {
        var user = room.Members.SingleOrDefault(u => u.Id == memberId);
        if (user != null)
        {
          room.Members.Remove(user);
          newEvents.Add(new UserLeftEvent(room, user));
          // Member bus events fire at once for each user, ahead of the single RoomUpdated below.
          this._eventBus.Trigger(new RoomMemberRemoved(user, room, this._originContext.Origin));
        }
      }
    }
    if (updater.MembersToAdd != null && updater.MembersToAdd.Any())
    {
      // Except drops ids that are already members and also repeated ids, so no user is added
      // twice.
      foreach (var id in updater.MembersToAdd.Except(room.Members.Select(x => x.Id)).ToList())
      {
        var user = _userService.GetWithDeleted(id);
        if (!user.CanBeAddedToGroup(room.Manager))
        {
          // Throwing here leaves the changes already made to the room and any bus events already
          // fired in place; no RoomUpdated is sent.
          throw new Exceptions::ArgumentException<User>("User cannot be added to group");
        }
        room.Members.Add(user);
        newEvents.Add(new UserAddedEvent(room, user));
        this._eventBus.Trigger(new RoomMemberAdded(user, room, this._originContext.Origin));
      }
    }
    if (newEvents.Any())
    {
      // All events from one update get the same CreationDate, so their relative order cannot be
      // told by time alone.
      var updated = SystemTime.UtcNow;
      foreach (var roomEvent in newEvents)
      {
        roomEvent.CreationDate = updated;
        room.Events.Add(roomEvent);
      }

      _eventBus.Trigger(new RoomUpdated(updater, newEvents, _originContext.Origin));
    }
    // This runs even when nothing changed, so calling Update on a room without members flags it
    // Deleted.
    if (!room.Members.Any())
    {
      room.Deleted = true;
    }
  }
}
