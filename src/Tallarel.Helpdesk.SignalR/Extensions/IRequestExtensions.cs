/*
 * Keeps the helpdesk user role, user id and SmartTime access flag of a SignalR request in its
 * Environment dictionary, so values set once can be read back later from the same request. Each
 * getter returns default, null or false when its key is missing.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Microsoft.AspNet.SignalR;

namespace Tallarel.Helpdesk.SignalR.Extensions
{
    public static class IRequestExtensions
    {
        public const string AccessToSmartTime = nameof(AccessToSmartTime);
        public const string UserId = nameof(UserId);

        public static void SetUserRole(this IRequest request, UserRoleHd userRole)
        {
            request.Environment.Add(nameof(UserRoleHd), userRole);
        }

        public static UserRoleHd GetUserRole(this IRequest request)
        {
            if (request.Environment.TryGetValue(nameof(UserRoleHd), out object userRole) && userRole is UserRoleHd role)
            {
                return role;
            }

            return default;
        }

        public static void SetUserId(this IRequest request, int userId)
        {
            request.Environment.Add(UserId, userId);
        }

        public static int? GetUserId(this IRequest request)
        {
            return request.Environment.TryGetValue(UserId, out object userId) ? userId as int? : null;
        }

        public static void SetAccessToSmartTime(this IRequest request, bool accessToSmartTime)
        {
            request.Environment.Add(AccessToSmartTime, accessToSmartTime);
        }

        public static bool GetAccessToSmartTime(this IRequest request)
        {
            // Matches via the value's text, so a stored true or the string "True" both count,
            // while a missing key or any other text gives false.
            return request.Environment.TryGetValue(AccessToSmartTime, out object accessToSmartTimeValue)
                   && bool.TryParse(accessToSmartTimeValue.ToString(), out var accessToSmartTime) && accessToSmartTime;
        }
    }
}
