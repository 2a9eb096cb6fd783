/*
 * Builds SignalR group names from an event type's name followed by leading arguments.
 */
using System.Linq;

namespace Tallarel.Helpdesk.SignalR {

    public static class SignalRUtils {
        public static string ResolveSubscriptionGroup(EventType eType, string[] args, int includeArgs = 1) {
            if (args != null && args.Any()) {
                // With includeArgs 1 and args ["7","9"], this yields the enum name followed by
                // "7".
                return eType + string.Join(string.Empty, args.Take(includeArgs));
            }
            return eType.ToString();
        }
    }
}
