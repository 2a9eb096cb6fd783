/*
 * Builds per-user cache keys and sends lookups through ITimeCacheService.GetOrGenerate. Each
 * per-user entry gets KEY_USER formatted with the user id as its third argument, the same string
 * ClearUserCache passes to RemoveGroup. So one call drops every entry stored through these helpers
 * for that user. Keys are plain string.Format templates, so the argument order in each call must
 * match the placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils;

namespace Tallarel.BusinessView.Domain.Extensions
{
    public static class TimeCacheServiceExtensions
    {
        // USER KEYS
        public const string KEY_USER = "User_{0}";
        /// <summary>
        /// Filled by string.Format with the user id; for user 7 this gives "User_7_GroupIds".
        /// </summary>
        public const string KEY_USER_GROUP_IDS = "User_{0}_GroupIds";
        /// <summary>
        /// The user id goes in the first placeholder and the app id in the second; user 7 and app 3
        /// give "User_7_IsAppException_3".
        /// </summary>
        public const string KEY_USER_IS_APP_EXCEPTION = "User_{0}_IsAppException_{1}";
        public const string KEY_USER_IS_WEB_EXCEPTION = "User_{0}_IsWebException_{1}";

        public static Task<int[]> GetAllGroupIds(this ITimeCacheService cache, int userId,
            Func<Task<int[]>> factory)
            => cache.GetOrGenerate(string.Format(KEY_USER_GROUP_IDS, userId), factory, string.Format(KEY_USER, userId));
        
        public static Task<bool> IsAppException(this ITimeCacheService cache, int userId,
            int appId,
            Func<Task<bool>> factory)
            => cache.GetOrGenerate(string.Format(KEY_USER_IS_APP_EXCEPTION, userId, appId), factory,string.Format(KEY_USER, userId));

        public static Task<bool> IsWebException(this ITimeCacheService cache, int userId,
            int webId, Func<Task<bool>> factory)
            => cache.GetOrGenerate(string.Format(KEY_USER_IS_WEB_EXCEPTION, userId, webId), factory, string.Format(KEY_USER, userId));

        public static void ClearUserCache(this ITimeCacheService cache, int userId)
        {
            cache.RemoveGroup(string.Format(KEY_USER, userId));
        }

        public static Task<T> GetOrGenerateForUser<T>(this ITimeCacheService cache, int userId, string key, Func<Task<T>> factory)
            => cache.GetOrGenerate(key, factory, string.Format(KEY_USER, userId));

        /// <summary>
        /// The entry is tied to a user's group only when exactly one id is given. With zero or
        /// several ids it is cached under the key alone, so ClearUserCache for any user leaves it
        /// in place.
        /// </summary>
        public static Task<T> GetOrGenerateForUser<T>(this ITimeCacheService cache, IList<int> userIds, string key, Func<Task<T>> factory)
        {
            if (userIds.Count != 1)
                return cache.GetOrGenerate(key, factory);

            return GetOrGenerateForUser(cache, userIds.First(), key, factory);
        }
    }
}
