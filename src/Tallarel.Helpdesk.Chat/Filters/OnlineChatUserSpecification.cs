/*
 * Yields exactly one id filter over UserIds whatever its value, so a null or empty array is passed
 * to IdFilter as it is.
 */
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.Helpdesk.Users.Filters;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class OnlineChatUserSpecification : ISpecification<ChatUser>
    {
        public int[] UserIds { get; set; }

        public IEnumerable<IFilter<ChatUser>> AsEnumerableFilters()
        {
            yield return new IdFilter<ChatUser>(UserIds);
        }
    }
}
