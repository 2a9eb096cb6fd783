/*
 * Builds one Ticket from a source ticket, inserts it through the write-model context, and returns
 * the entity to the caller. Source dates are converted to UTC first, then used both for the
 * ticket's date fields and by GenerateLastReadDate. Category, priority and requester are resolved
 * through mappings made by earlier steps, and the status goes through the public MapStatus.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using System;
using System.Linq;
using static Tallarel.Helpdesk.InitialMigration.WriteModel.Ticket;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for ticket migration.
    /// </summary>
    public class TicketMigrationService
    {
        private TranslationService _translationService;
        private readonly IWriteModelContext _writeModelContext;

        public TicketMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
        {
            _writeModelContext = writeModelContext;
            _translationService = translationService;
        }

        public Ticket ImportTicket(HdTicket hdTicket, CategoryMappings categoryMappings, PriorityMappings priorityMappings, UserMappings userMappings)
        {
            var creationDate = hdTicket.DateAdded.ToUniversalTime();
            // Without a modification date, the last update falls back to the creation date. That
            // same value fills both LastUpdateDate and LastUpdateDateForEndUser.
            var lastUpdateDate = hdTicket.DateModified.HasValue ? hdTicket.DateModified.Value.ToUniversalTime() : creationDate;
            var startDate = hdTicket.Start?.ToUniversalTime();
            var finishDate = hdTicket.Finish?.ToUniversalTime();

            // CreationDate is capped at the current UTC time, so a future source date is stored as
            // now, while the uncapped creationDate still feeds the last-read dates. A node id of
            // -1 gives a null RelatedDeviceId; any other id is stored as its number in text. A
            // missing work time becomes 0.
            var ticket = new Ticket
            {
                Id = Guid.NewGuid(),
                DisplayId = hdTicket.HdTicketId,

                Status = MapStatus(hdTicket.Status),
                
                CategoryId = categoryMappings.MapCategory(hdTicket.CategoryId).Id,
                PriorityId = priorityMappings.MapPriority(hdTicket.PriorityId).Id,
                
                CreationDate = new[]{creationDate, DateTime.UtcNow}.Min(),
                StartDate = startDate,
                LastUpdateDate = lastUpdateDate,
                LastUpdateDateForEndUser = lastUpdateDate, 
                FinishDate = finishDate,

                Subject = string.IsNullOrWhiteSpace(hdTicket.Topic) ? _translationService.TargetLanguage.NoSubject : hdTicket.Topic.Trim(),
                Description = MigrationHelpers.ParseToHtml(hdTicket.Description),
                RequesterId = userMappings.MapUser(hdTicket.RequesterHdUserId),
                CreatorUserId = userMappings.MapUser(hdTicket.RequesterHdUserId),
                AssigneeId = userMappings.IsMapped(hdTicket.ResponsibleHdUserId) ? (int?)hdTicket.ResponsibleHdUserId : null,
                
                LastReadByRequester = GenerateLastReadDate(hdTicket.RequesterRead, creationDate, lastUpdateDate),
                LastReadByAssignee = GenerateLastReadDate(hdTicket.ResponsibleRead, creationDate, lastUpdateDate),
                
                RelatedDeviceId = (hdTicket.NodeId == -1) ? null : hdTicket.NodeId.ToString(),

                WorkingTime = hdTicket.WorkTime.HasValue ? hdTicket.WorkTime.Value : 0
            };
            
            _writeModelContext.InsertTicket(ticket);
            return ticket;
        }

        /// <summary>
        /// Six source statuses fold into three. New stays New, Open and Pending become Open, and
        /// Solved, Rejected and Closed all become Closed. Any other value throws ArgumentException.
        /// </summary>
        public static TicketStatus MapStatus(HdTicketStatusEnum hdTicketStatus)
        {
            switch (hdTicketStatus)
            {
                case HdTicketStatusEnum.New: return TicketStatus.New;
                case HdTicketStatusEnum.Open: 
                case HdTicketStatusEnum.Pending: return TicketStatus.Open;
                case HdTicketStatusEnum.Solved:
                case HdTicketStatusEnum.Rejected:
                case HdTicketStatusEnum.Closed: return TicketStatus.Closed;
                default: throw new ArgumentException("Unspecified HdTicket status.");
            }
        }
        
        /// <summary>
        /// With creation at 10:00:00 and an update at 12:30:00, a read ticket gets 12:30:01. With
        /// no update later than creation it gets 10:00:01. A null or false flag gives null.
        /// </summary>
        private DateTime? GenerateLastReadDate(bool? isRead, DateTime creationDate, DateTime? updateDate)
        {
            if (isRead.HasValue && isRead.Value)
            {
                // a read ticket is marked as read one second after its last update, or after its creation
                if (updateDate.HasValue && updateDate > creationDate)
                    return updateDate.Value.Add(TimeSpan.FromSeconds(1));

                return creationDate.Add(TimeSpan.FromSeconds(1));
            }

            return null;
        }

    }
}
