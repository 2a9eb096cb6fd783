/*
 * Separate read interface over private messages that returns an ordered query; the filter set is
 * optional and defaults to null.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Messages
{
    public interface IPrivateMessageRepositoryForIndexRebuild
    {
        IOrderedQueryable<PrivateMessage> GetImplicitly(IEnumerable<IFilter<PrivateMessage>> filters = null);
    }
}
