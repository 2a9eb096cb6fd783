/*
 * Extensions that walk user-group membership upward through MemberOf and test a user against a set
 * of group ids.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.Extensions
{
    public static class UserGroupExtensionMethods
    {
        public static IEnumerable<UserGroup> Flatten(this UserGroup root)
        {
            // Depth-first walk on an explicit stack: the group itself comes first, then every
            // group it belongs to, transitively. If A is in B and B is in C, Flatten(A) yields A,
            // B, C. No visited set is kept, so a group reached by two paths is yielded once per
            // path.
            var userGroups = new Stack<UserGroup>(new[] { root });

            while (userGroups.Any())
            {
                UserGroup node = userGroups.Pop();
                yield return node;

                foreach (UserGroup userGroup in node.MemberOf)
                {
                    userGroups.Push(userGroup);
                }
            }
        }

        public static IEnumerable<UserGroup> Flatten(this IEnumerable<UserGroup> groups)
        {
            if (groups == null)
            {
                return Enumerable.Empty<UserGroup>();
            }

            // A null input gives an empty result. ToList fixes the input sequence before the lazy
            // SelectMany runs.
            return groups.ToList().SelectMany(group => group.Flatten());
        }

        public static bool IsUserMemberOfAnyGroup(this User user, IEnumerable<int> conditionGroupIds)
        {
            // The id sequence is lazy, so the membership walk is rerun for each condition id until
            // one matches. An empty condition list returns false.
            IEnumerable<int> userGroupsIds = user.MemberOf.Flatten().Select(group => group.Id);

            return conditionGroupIds.Any(cid => userGroupsIds.Contains(cid));
        }
    }
}
