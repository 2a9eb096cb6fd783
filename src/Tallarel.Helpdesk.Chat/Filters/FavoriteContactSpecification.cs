/*
 * Builds favorite-contact filters from optional ids as a lazy sequence. The availability filter
 * depends on UserId. Setting OnlyAvailable without UserId adds nothing, and when both are set the
 * user filter comes first, then the availability filter.
 */
using Tallarel.Helpdesk.Chat.Filters.FavoriteFilters;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class FavoriteContactSpecification : ISpecification<FavoriteContact>
    {
        public int? FavoriteUserId { get; set; }
        public int? UserId { get; set; }
        public bool OnlyAvailable { get; set; }

        public IEnumerable<IFilter<FavoriteContact>> AsEnumerableFilters()
        {
            if (UserId != null)
            {
                yield return new UserFilter(UserId.Value);
                
                if (OnlyAvailable)
                {
                    yield return new OnlyAvailableFilter(UserId.Value);
                }
            }

            if (FavoriteUserId != null)
            {
                yield return new FavoriteUserFilter(FavoriteUserId.Value);
            }
        }
    }
}
