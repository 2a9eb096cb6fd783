/*
 * Models a chat room tied to one complainant that tracks one issue at a time. The constructor
 * builds the room through Room with the complainant added to the members and copies the
 * complainant's name into the title. It then empties Events, which drops the UserAddedEvents the
 * base created. OpenIssue, ReopenIssue, SolveIssue and CloseIssue each append one event to Events
 * and move RoomStatus. OpenIssue sets CurrentIssue and CloseIssue clears it, so CurrentIssue stays
 * non-null from an open until the matching close.
 */
using System;
using System.Collections.Generic;

using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat
{
    public class ComplaintRoom : Room
    {
        public ComplaintRoom(User manager, User complainant, List<User> members)
            : base(manager, complainant.FullName, members.AddToList(complainant))
        {
            Complainant = complainant;
            // The base call already set Title to the complainant's name; SyncTitle can be called
            // again later to pick up a renamed complainant.
            SyncTitle();
            Events.Clear();
        }
        protected ComplaintRoom() : base()
        {
        }
        public virtual User Complainant { get; private set; }
        public ComplaintRoomStatus RoomStatus { get; private set; }

        public DateTime? LastEventDate { get; set; }

        public virtual IssueCreatedEvent CurrentIssue { get; private set; }

        public void SyncTitle()
        {
            Title = Complainant.FullName;
        }

        public IssueCreatedEvent OpenIssue(string message, ICollection<File> attachments, Ticket ticket)
        {
            var issue = new IssueCreatedEvent(this, Complainant, message, attachments, ticket);

            Events.Add(issue);
            RoomStatus = ComplaintRoomStatus.IssueOpen;
            CurrentIssue = issue;

            return issue;
        }
        public IssueReopenEvent ReopenIssue(BaseCreateIssueEvent issueEvent, User currentUser)
        {
            var issueReopenEvent = new IssueReopenEvent(issueEvent, currentUser);

            Events.Add(issueReopenEvent);

            RoomStatus = ComplaintRoomStatus.IssueOpen;

            return issueReopenEvent;
        }
        public IssueResolvedEvent SolveIssue(BaseCreateIssueEvent issueEvent, User currentUser)
        {
            var issueResolvedEvent = new IssueResolvedEvent(issueEvent, currentUser);

            Events.Add(issueResolvedEvent);

            RoomStatus = ComplaintRoomStatus.IssueSolved;

            return issueResolvedEvent;
        }
        /// <summary>
        /// The ticket comes from the given creation event, not from CurrentIssue, and RoomStatus
        /// returns to NoIssue.
        /// </summary>
        public IssueClosedEvent CloseIssue(IssueCreatedEvent issueCreatedEvent, User currentUser)
        {
            var issueClosedEvent = new IssueClosedEvent(this, currentUser, issueCreatedEvent.Ticket);

            Events.Add(issueClosedEvent);

            RoomStatus = ComplaintRoomStatus.NoIssue;
            CurrentIssue = null;

            return issueClosedEvent;
        }
    }
}
