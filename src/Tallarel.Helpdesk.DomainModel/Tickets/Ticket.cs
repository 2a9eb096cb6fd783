/*
 * Models a helpdesk ticket and the collections around it: attachments and inline images, events,
 * metric events, watchers, approvers, custom field values, linked assets and mail receiving
 * addresses. The mail constructor chains to the main one, which chains to the id constructor,
 * which chains to the parameterless one. The parameterless constructor stamps all dates from one
 * SystemTime.UtcNow read, sets status New and source Web, and creates the empty collections.
 * Attachments and images share one collection and are told apart by Order: attachments count up
 * from 0 and images count down from -1.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public class Ticket : IEntity<Guid>
    {
        public Ticket(
        User creator,
        User requester,
        string subject,
        string description,
        Category category,
        Priority priority,
        User assignee = null,
        Guid? id = null)
        : this(id)
        {
            CreatorUser = creator;
            Requester = requester;
            Subject = subject;
            Description = description;
            // Search phrases start as a copy of the description; the mail constructor then
            // overwrites them with its own value.
            DescriptionSearchPhrases = description;
            Category = category;
            Priority = priority;

            Assignee = assignee;
        }

        public Ticket(
        User creator,
        User requester,
        string subject,
        string description,
        string descriptionSearchPhrases,
        Category category,
        Priority priority,
        IEnumerable<string> to,
        IEnumerable<string> cc,
        Guid? id = null)
        : this (creator, requester, subject, description, category, priority, id: id)
        {
            DescriptionSearchPhrases = descriptionSearchPhrases;
            var receivingAddresses = new List<TicketMailReceivingAddress>();
            if (to != null)
            {
                // To addresses take Order 0, 1, 2 and so on, in the sequence given.
                receivingAddresses.AddRange(to.Select((x, idx) => new TicketMailReceivingAddress {Email = x, Order = idx, Ticket = this, Type = TicketMailReceivingAddressType.To}));
            }

            // The number of To entries offsets the Cc orders so they follow the To ones; for
            // example, two To and two Cc addresses get orders 0, 1, 2 and 3.
            var offset = receivingAddresses.Count;
            if (cc != null)
            {
                receivingAddresses.AddRange(cc.Select((x, idx) => new TicketMailReceivingAddress { Email = x, Order = idx + offset, Ticket = this, Type = TicketMailReceivingAddressType.Cc }));
            }

            // Replaces the Web source set by the parameterless constructor.
            Source = TicketSource.Mail;
            MailReceivingAddresses = receivingAddresses;
        }

        public Ticket() 
        {
            // A single clock read feeds all three dates, so a new ticket starts with equal
            // creation and update dates.
            var now = LastUpdateDate = LastUpdateDateForEndUser = SystemTime.UtcNow;
            CreationDate = now;
            Status = TicketStatus.New;
            Events = new List<TicketEvent>();
            Attachments = new List<File>();
            Watchers = new List<User>();
            Approvers = new List<TicketApprovalPathPosition>();
            Source = TicketSource.Web;
            MetricEvents = new List<TicketMetricEvent>();

            TicketCustomFields = new List<TicketCustomField>();
            TicketAssets = new List<TicketAsset>();
        }
        
        public Ticket(Guid? id) : this()
        {
            // Only this constructor assigns Id; a ticket built with the public parameterless
            // constructor alone keeps Guid.Empty.
            Id = id ?? Guid.NewGuid();
        }

        public virtual User Assignee { get; internal set; }

        public virtual ICollection<File> Attachments { get; internal set; }

        public virtual Category Category { get; internal set; }

        public DateTime CreationDate { get; private set; }

        public virtual User CreatorUser { get; private set; }

        public string LegacyCustomFields { get; set; }

        public bool Deleted { get; internal set; }

        public string Description { get; private set; }

        public string DescriptionSearchPhrases { get; private set; }

        public int DisplayId { get; private set; }

        public virtual ICollection<TicketEvent> Events { get; private set; }

        public DateTime? FinishDate { get; internal set; }

        public Guid Id { get; private set; }

        public DateTime? LastReadByAssignee { get; internal set; }

        public DateTime? LastReadByRequester { get; internal set; }

        public DateTime LastUpdateDate { get; protected internal set; }
        
        public DateTime LastUpdateDateForEndUser { get; protected set; }

        public virtual ICollection<TicketMetricEvent> MetricEvents { get; private set; }

        public virtual Priority Priority { get; internal set; }

        public virtual Device RelatedDevice { get; set; }

        public virtual User Requester { get; internal set; }

        public TicketSource Source { get; internal set; }

        public DateTime? StartDate { get; internal set; }

        public TicketStatus Status { get; internal set; }

        public string Subject { get; internal set; }

        public int WorkingTime { get; set; }

        public virtual ICollection<User> Watchers { get; set; }

        public virtual ICollection<TicketMailReceivingAddress> MailReceivingAddresses { get; set; }

        public ApprovalPathTypeEnum? ApprovalPathType { get; set; }

        public ApprovalResultType? ApprovalDecisionResult { get; set; }

        public virtual ICollection<TicketApprovalPathPosition> Approvers { get; set; }

        public virtual ICollection<TicketCustomField> TicketCustomFields { get; internal set; }

        public virtual ICollection<TicketAsset> TicketAssets { get; internal set; }

        public void UpdateLastUpdateDate()
        {
            // Enumerable.Max throws on an empty sequence of DateTime. So Events must hold at least
            // one event, and at least one of them must have AffectsLastUpdateDateForEndUser set.
            LastUpdateDate = Events.Max(te => te.CreationDate);

            LastUpdateDateForEndUser = Events.Where(te => te.AffectsLastUpdateDateForEndUser)
                .Max(te => te.CreationDate);
        }

        /// <summary>
        /// This is a soft delete: the entity stays, but its subject and description are blanked.
        /// DescriptionSearchPhrases and the attachments are not touched.
        /// </summary>
        public void Delete()
        {
            Deleted = true;
            Subject = string.Empty;
            Description = string.Empty;
        }

        public void AddAttachments(IEnumerable<File> attachments)
        {
            if (attachments == null)
            {
                return;
            }

            short order = 0;
            // New attachments continue after the highest non-negative Order. For example, existing
            // orders 0, 1 and -1 give the next attachment order 2. With no non-negative order,
            // numbering starts at 0.
            if (Attachments.Any(x => x.Order >= 0))
            {
                order = Attachments.Max(x => x.Order);
                order++;
            }

            foreach (var attachment in attachments)
            {
                attachment.Order = order++;
                Attachments.Add(attachment);
            }
        }

        public void AddImages(IEnumerable<File> images)
        {
            if (images == null)
            {
                return;
            }

            // Images count down below the lowest negative Order, so they never share an order with
            // attachments. For example, existing orders -1 and -2 give the next image order -3.
            // With no negative order, numbering starts at -1.
            short order = -1;
            if (Attachments.Any(x => x.Order < 0))
            {
                order = Attachments.Min(x => x.Order);
                order--;
            }

            foreach (var image in images)
            {
                image.Order = order--;
                Attachments.Add(image);
            }
        }

        public void ReplaceImages(IEnumerable<File> images)
        {
            // ToList copies the matches first, so the collection is not modified while it is being
            // enumerated. Every negative-order entry is removed, regular attachments stay, and the
            // new images are then numbered from -1.
            foreach (var attachment in Attachments.Where(x => x.Order < 0).ToList())
            {
                Attachments.Remove(attachment);
            }

            AddImages(images);
        }

        /// <summary>
        /// Sets both texts together, and neither is derived from the other here.
        /// </summary>
        internal void SetDescription(string description, string descriptionSearchPhrases)
        {
            Description = description;
            DescriptionSearchPhrases = descriptionSearchPhrases;
        }

        /// <summary>
        /// Falls back to the search phrases only when Description is null; an empty Description is
        /// returned as it is.
        /// </summary>
        public string GetDescription()
        {
            return Description ?? DescriptionSearchPhrases;
        }
    }
}
