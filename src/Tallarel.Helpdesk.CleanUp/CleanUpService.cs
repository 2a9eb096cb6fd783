/*
 * Purges old helpdesk chat data per configured cleanup entries. StartCleanUp dispatches each
 * enabled entry by type. For Chat, CleanUpChat computes a UTC cutoff and bulk-deletes older
 * private messages, room events and chat bus events. Between those purges it runs raw SQL that
 * removes conversation statuses and deleted rooms left without messages. The ConnectPro mode flag
 * decides which discriminators go with room events.
 */
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.CleanUp.Config;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.CleanUp
{
    public class CleanUpService
    {
        private readonly IBulkSqlRepository _bulkSqlRepository;
        private readonly IRawSqlContext _rawSqlContext;
        private readonly ICleanUpConfig _config;
        private readonly IActiveModulesConfig _modulesConfig;

        private readonly ILogger _logger;

        public CleanUpService(ICleanUpConfig config, IBulkSqlRepository bulkSqlRepository, IRawSqlContext rawSqlContext, ILoggerFactory loggerFactory, IActiveModulesConfig modulesConfig)
        {
            _config = config;
            _bulkSqlRepository = bulkSqlRepository;
            _rawSqlContext = rawSqlContext;

            _modulesConfig = modulesConfig;            
            _logger = loggerFactory.Get();
        }

        public int StartCleanUp()
        {
            // Count() enumerates CleanUpConfigs once just to size the list; the foreach enumerates
            // it again.
            var results = new List<int>(_config.CleanUpConfigs.Count());

            foreach (var cleanUpConfig in _config.CleanUpConfigs)
            {
                if (!cleanUpConfig.ToRun)
                    continue;

                switch (cleanUpConfig.Type)
                {
                    case ConfigType.Chat:
                        results.Add(CleanUpChat(cleanUpConfig.NumberOfDays, _modulesConfig.ConnectProMode));
                        break;
                    default:
                        // Any Type other than Chat throws here, after earlier entries have already
                        // issued their deletes.
                        throw new ArgumentOutOfRangeException();
                }
            }
                      
            // Returns -1 if any entry reported -1, otherwise 0; no entries, or all disabled, also
            // give 0.
            return results.Contains(-1) ? -1 : 0;
        }

        /// <summary>
        /// Always returns 0; failures surface only as exceptions from the repository or SQL calls.
        /// </summary>
        private int CleanUpChat(int numberOfDays, bool removeAllRoomEvents)
        {
            // With numberOfDays 30 the cutoff is midnight UTC thirty days before the current UTC
            // date; 0 gives today's midnight.
            var startDate = DateTime.UtcNow.Date.AddDays(numberOfDays * -1);
            _logger.Info($"Initial cleanup chat. Days: {numberOfDays}, Start date: { startDate.ToString() }");

            _logger.Info($"Deleting private messages");            
            int deletedPrivateMessages = _bulkSqlRepository.BulkDeleteParticion(startDate, "PrivateMessages", "CreationDate", "Discriminator", new List<string>(), selectRowsLimit: 1000);
            _logger.Info($"Done. Deleted private messages: {deletedPrivateMessages}");

            // In ConnectPro mode the list is empty; otherwise it holds the short class names
            // MessageEvent and TitleChangedEvent, the same unqualified form the SQL below compares
            // Discriminator against.
            var discriminatorsToExcude = removeAllRoomEvents ?
                new List<string>() :
                new List<string>() { typeof(MessageEvent).Name, typeof(TitleChangedEvent).Name};

            _logger.Info($"Deleting group messages");
            int deletedRoomEvents = _bulkSqlRepository.BulkDeleteParticion(startDate, "RoomEvents", "CreationDate", "Discriminator", discriminatorsToExcude, selectRowsLimit: 1000);
            // The raw SQL deletes that follow run after the message purges, so statuses and rooms
            // emptied by this run are caught; each returns its affected row count.
            _logger.Info($"Done. Deleted group messages: {deletedRoomEvents}");

            //delete private status events
            int conversationStatusPrivateDeleted = _rawSqlContext.ExecuteSqlCommand(@"DELETE FROM helpdesk.""ConversationStatus"" WHERE ""ConversationStatus"".""Id"" IN ( 
SELECT ""ConversationStatus"".""Id"" FROM helpdesk.""ConversationStatus"" 
LEFT JOIN helpdesk.""PrivateMessages"" as m1 ON m1.""Receiver_Id"" = ""ConversationStatus"".""User_Id"" AND m1.""Sender_Id"" = ""ConversationStatus"".""Interlocutor_Id"" 
LEFT JOIN helpdesk.""PrivateMessages"" as m2 ON m2.""Sender_Id"" = ""ConversationStatus"".""User_Id"" AND m2.""Receiver_Id"" = ""ConversationStatus"".""Interlocutor_Id"" 
WHERE ""ConversationStatus"".""Discriminator"" = 'PrivateConversationStatus' AND m1.""Id"" IS NULL AND m2.""Id"" IS NULL )");
            // That statement drops a PrivateConversationStatus only when both LEFT JOINs find no
            // private message between its User and Interlocutor, in either direction.
            _logger.Info($"Conversation status deleted: {conversationStatusPrivateDeleted}");

            //delete room status events            
            int conversationStatusDeleted = _rawSqlContext.ExecuteSqlCommand(@"DELETE FROM helpdesk.""ConversationStatus"" WHERE ""ConversationStatus"".""Id"" IN ( 
SELECT ""ConversationStatus"".""Id"" FROM helpdesk.""ConversationStatus"" JOIN helpdesk.""Rooms"" as r ON r.""Id"" = ""ConversationStatus"".""Room_Id"" 
LEFT JOIN helpdesk.""RoomEvents"" as re ON re.""Room_Id"" = r.""Id"" AND re.""Discriminator"" = 'MessageEvent'
WHERE ""ConversationStatus"".""Discriminator"" = 'RoomConversationStatus' AND re.""Id"" IS NULL )");
            // A RoomConversationStatus is dropped when its room has no 'MessageEvent' row; other
            // event kinds don't keep it.
            _logger.Info($"Room conversation status deleted: {conversationStatusDeleted}");

            //delete rooms without messages           
            int deletedRooms = _rawSqlContext.ExecuteSqlCommand(@"DELETE FROM helpdesk.""Rooms"" WHERE ""Rooms"".""Id"" IN ( SELECT r.""Id"" FROM helpdesk.""Rooms"" as r 
LEFT JOIN helpdesk.""RoomEvents"" as re ON re.""Room_Id"" = r.""Id"" AND re.""Discriminator"" = 'MessageEvent'
WHERE r.""Deleted"" = True AND re.""Id"" IS NULL)");

            // Rooms go only when flagged Deleted and holding no 'MessageEvent' row; deleted rooms
            // that still have messages stay.
            _logger.Info($"Room deleted: {deletedRooms}");

            _logger.Info($"Deleting bus event events");
            // FullName strings are used for DomainEventType, unlike the short Name values passed
            // for RoomEvents.
            var chatEventsTypes = new List<string>
            {
                typeof(MessageRead).FullName,
                typeof(NewMessageAdded).FullName,
                typeof(MessageAddedToRoom).FullName,
                typeof(RoomMessageRead).FullName,
                typeof(UserStatusUpdated).FullName,
            };

            // Bus events are matched on CreationDate against the same cutoff, with these five type
            // names passed for the DomainEventType column.
            int deletedBusEvents = _bulkSqlRepository.BulkDeleteParticion(startDate, "BusEvents", "CreationDate", "DomainEventType", chatEventsTypes, selectRowsLimit: 1000);
            _logger.Info($"Done. Deleted events: {deletedBusEvents}");

            return 0;
        }
    }
}
