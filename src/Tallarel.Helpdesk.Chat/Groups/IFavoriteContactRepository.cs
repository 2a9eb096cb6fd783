/*
 * Favourite contact storage: add a contact, remove one by Guid key through the shared removing
 * interface, and query them as an ordered sequence narrowed by optional filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Chat.Groups
{
    /// <summary>
    /// A user's favourite chat contacts.
    /// </summary>
    public interface IFavoriteContactRepository : IRemovingRepository<Guid>
    {
        void Add(FavoriteContact favoriteUser);

        IOrderedQueryable<FavoriteContact> Get(IEnumerable<IFilter<FavoriteContact>> filters = null);
    }
}
