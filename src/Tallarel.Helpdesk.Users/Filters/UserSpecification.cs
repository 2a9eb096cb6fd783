/*
 * Turns optional user search criteria into a lazy sequence of IFilter<User> objects. Each
 * criterion left null adds no filter, and each set criterion adds one filter, in a fixed order.
 * How the filters are combined is up to the consumer of AsEnumerableFilters.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserSpecification : ISpecification<User>
    {
        public bool? Absent { get; set; }

        public bool? Activated { get; set; }

        public bool? Enabled { get; set; }

        public int[] Id { get; set; }
        
        public int[] ReplacementUserId { get; set; }

        public UserRoleHd[] Roles { get; set; }

        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }
        
        public bool? UsersWithChatPermission { get; set; }

        public IEnumerable<IFilter<User>> AsEnumerableFilters()
        {
            if (Activated.HasValue)
            {
                yield return new ActivatedFilter(Activated.Value);
            }

            if (Enabled.HasValue)
            {
                yield return new EnabledFilter(Enabled.Value);
            }

            // A null array adds no filter, but an empty array still adds one.
            if (ReplacementUserId != null)
            {
                yield return new ReplacementUserFilter(ReplacementUserId);
            }

            if (Id != null)
            {
                yield return new IdFilter(Id);
            }

            // Only a true value adds a filter. False is treated the same as null.
            if (Absent.HasValue)
            {
                if (Absent.Value)
                {
                    yield return new AbsentUserFilter();
                }
            }
            
            // Any value, true or false, adds the same filter, because the value itself is not
            // passed on.
            if (UsersWithChatPermission.HasValue)
            {
                yield return new UsersWithChatPermissionFilter();
            }

            // Both null and empty role arrays add no filter, unlike the Id arrays above.
            if (Roles != null && Roles.Any())
            {
                yield return new UserRoleFilter(Roles);
            }

            if (Search != null)
            {
                yield return new UserFullNameAndUserNameFilter(Search);
            }
        }
    }
}
