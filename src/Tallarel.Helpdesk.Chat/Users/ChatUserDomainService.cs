/*
 * Keeps chat users' live presence statuses in the in-memory dictionary of the chat user context
 * and announces changes as UserStatusUpdated events on the chat events queue. Writes, deletes and
 * lookups reject requests from a User origin when chat is disabled, while other origin types pass
 * through. A lookup by id falls back to an Offline status for a known user who has no entry. List
 * queries apply filter predicates one after another. Statuses are never persisted.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Chat.Users
{
    public class ChatUserDomainService : IChatUserDomainService
    {
        private readonly IUserService _userService;
        private readonly IOriginContext _originContext;
        private readonly IActiveModulesConfig _chatConfig;
        private readonly IChatUserContext _chatUserContext;
        private readonly IChatEventsContext _chatEventsContext;
        
        /// <param name="chatEventsContext">We will not persist status changes because they represents short interval events,
        /// and further errors can raise application events,that finish with errors</param>
        public ChatUserDomainService(IUserService userService,
            IOriginContext originContext,
            IActiveModulesConfig chatConfig,
            IChatUserContext chatUserContext,
            IChatEventsContext chatEventsContext)
        {
            _userService = userService;
            _originContext = originContext;
            _chatConfig = chatConfig;
            _chatUserContext = chatUserContext;
            _chatEventsContext = chatEventsContext;
        }

        /// <summary>
        /// True only when both context and origin are present and the origin type is User. Any
        /// other case skips the chat-enabled check.
        /// </summary>
        private bool OriginIsNotNullAndHasUserType
            => _originContext != null && _originContext.Origin != null && _originContext.Origin.Type == Tallarel.Helpdesk.DomainModel.OriginType.User;

        public void AddOrUpdate(ChatUser chatUser)
        {
            //We allow adding users statuses from service
            if (OriginIsNotNullAndHasUserType)
                Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));

            var userStatuses = _chatUserContext.UserStatusesFromNvision;

            // Starts true so that adding a new user always raises an event. Only the update
            // delegate can clear it, when the stored status already matches.
            bool statusChanged = true;

            // On update, the stored ChatUser object is changed in place and returned, so other
            // holders of it see the new status. The incoming object is stored only for a new id,
            // and LastUpdated is set only on update.
            userStatuses.AddOrUpdate(chatUser.Id,
                 id => chatUser,
                (i, concreteChatUser) =>
                {
                    if (concreteChatUser.Status == chatUser.Status)
                    {
                        statusChanged = false;
                    }
                    concreteChatUser.Status = chatUser.Status;
                    concreteChatUser.LastUpdated = DateTime.UtcNow;
                    return concreteChatUser;
                });

            if (statusChanged)
            {
                _chatEventsContext.Enqueue(new UserStatusUpdated(chatUser.Id, chatUser.Status, _originContext.Origin));
            }
        }

        public void AddOrUpdate(IEnumerable<ChatUser> chatUsers)
        {
            //We allow adding users statuses from service
            if (OriginIsNotNullAndHasUserType)
                Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));

            var userStatuses = _chatUserContext.UserStatusesFromNvision;

            // Unlike the single-user overload, an event is queued for every user in the list,
            // whether or not their status changed.
            foreach (var chatUser in chatUsers)
            {
                userStatuses.AddOrUpdate(chatUser.Id,
                     id => chatUser,
                    (i, concreteChatUser) =>
                    {
                        concreteChatUser.Status = chatUser.Status;
                        concreteChatUser.LastUpdated = DateTime.UtcNow;
                        return concreteChatUser;
                    });

                _chatEventsContext.Enqueue(new UserStatusUpdated(chatUser.Id, chatUser.Status, _originContext.Origin));
            }
        }

        public void Delete(int userId)
        {
            //We allow adding users statuses from service
            if (OriginIsNotNullAndHasUserType)
                Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));

            ChatUser tempUserVar;
            // Removing an id that has no entry is ignored, yet an Offline event is still queued
            // for it.
            _chatUserContext.UserStatusesFromNvision.TryRemove(userId, out tempUserVar);

            _chatEventsContext.Enqueue(new UserStatusUpdated(userId, Status.Offline, _originContext.Origin));
            //We will not persist status changes because they represents short interval events,
            //and further errors can raise application events,that finish with errors
        }

        public IEnumerable<ChatUser> Get(IEnumerable<IFilter<ChatUser>> filters = null)
        {
            //We allow get users statuses from service
            if (OriginIsNotNullAndHasUserType)
                Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));

            // The Select is lazy, so the result shows the dictionary entries present when the
            // caller enumerates it, not when Get is called.
            IEnumerable<ChatUser> chatUsersInfo = _chatUserContext.UserStatusesFromNvision.Select(x => x.Value);

            return FilterUserStatuses(filters, chatUsersInfo);
        }

        public ChatUser Get(int userId)
        {
            //We allow get user statuses from service
            if (OriginIsNotNullAndHasUserType)
                Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));

            ChatUser chatUser;
            _chatUserContext.UserStatusesFromNvision.TryGetValue(userId, out chatUser);

            if (chatUser != null)
                return chatUser;

            User user;

            // A user known to the user service but missing from the dictionary gets a new Offline
            // ChatUser that is not stored. An unknown id throws NotFoundException.
            if (_userService.TryGetUser(userId, out user))
                return new ChatUser(userId, Status.Offline);

            throw new NotFoundException<ChatUser>(userId);
        }

        private IEnumerable<ChatUser> FilterUserStatuses(IEnumerable<IFilter<ChatUser>> filters, IEnumerable<ChatUser> chatUsers)
        {
            IQueryable<ChatUser> resultChatUsersInfo = chatUsers.AsQueryable();

            // Each filter adds another Where, so filters combine as AND: with filters A and B,
            // only items that pass both remain. Null filters return every entry.
            if (filters != null)
                resultChatUsersInfo = filters.Aggregate(resultChatUsersInfo, (current, filter) => current.Where(filter.Filter));

            return resultChatUsersInfo;
        }

        public ChatUser[] GetOnlineUsers(ISpecification<ChatUser> specification)
        {
            // Unlike the other members, this check applies whatever the origin type.
            if (!_chatConfig.ChatIsEnabled)
                throw new ForbiddenException("Chat is disabled");

            // Only an OnlineChatUserSpecification with a non-empty UserIds list narrows the
            // result. Any other specification, null, or an empty list returns every online user.
            var onlineUsersSpecification = specification as Filters.OnlineChatUserSpecification;

            var usersToReturn = new List<ChatUser>();

            if (onlineUsersSpecification?.UserIds != null && onlineUsersSpecification.UserIds.Any())
            {
                // Each requested id is looked up in turn. Ids with no entry or with a status other
                // than Online are skipped, and a duplicate id adds the same user twice.
                foreach (var userId in onlineUsersSpecification.UserIds)
                {
                    if (_chatUserContext.UserStatusesFromNvision.TryGetValue(userId, out var chatUser) && chatUser.Status == Status.Online)
                        usersToReturn.Add(chatUser);
                }
            }
            else
                usersToReturn.AddRange(_chatUserContext.UserStatusesFromNvision.Values.Where(u => u.Status == Status.Online));

            return usersToReturn.ToArray();
        }
    }
}
