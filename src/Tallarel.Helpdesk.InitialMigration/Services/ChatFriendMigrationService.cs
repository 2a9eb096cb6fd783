/*
 * Copies source friend pairs into chat favorite-contact rows, one insert per pair. A pair is
 * skipped when either user is missing from the user mappings built by the user import.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.ObjectModel;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for chat friend migration.
    /// </summary>
    public class ChatFriendMigrationService
    {
        private Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IWriteModelContext _writeModelContext;

        public ChatFriendMigrationService(IWriteModelContext writeModelContext)
        {
            _writeModelContext = writeModelContext;
        }

        public void ImportChatFriends(ReadOnlyCollection<HdFriend> hdFriendList, UserMappings userMappings)
        {
            _logger.Info("Importing chat friends.");
            
            foreach(var hdFriend in hdFriendList)
            {
                _logger.Trace("Importing chat friend pair (user: [{0}] friend: [{1}]).", hdFriend.HdUserId, hdFriend.FriendHdUserId);
                // Both sides are checked, so a pair with one unmapped user is dropped and only
                // shows in the trace log. The row stores the source user ids as they are, not
                // values returned by MapUser.
                if (userMappings.IsMapped(hdFriend.HdUserId) && userMappings.IsMapped(hdFriend.FriendHdUserId))
                {
                    var chatFriend = new ChatFavoriteContact
                    {
                        Id = Guid.NewGuid(),
                        UserId = hdFriend.HdUserId, 
                        FavoriteUserId = hdFriend.FriendHdUserId
                    };
                    _writeModelContext.InsertChatFavoriteContact(chatFriend);
                }
            }

            _logger.Trace("Imported all chat friends.");
        }
    }
}
