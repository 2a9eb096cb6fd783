/*
 * Turns optional query criteria into settings filters. A user id and a text search each add one
 * filter when set, and unset criteria add none.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.Users.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Filtering
{
    public class UserTicketVisibilitySettingsSpecification : ISpecification<UserTicketVisibilitySettings>
    {
        /// <summary>
        /// The iterator is lazy, so filters are built only during enumeration and reflect the
        /// criteria as they stand then. With neither criterion set, the sequence is empty.
        /// </summary>
        public IEnumerable<IFilter<UserTicketVisibilitySettings>> AsEnumerableFilters()
        {
            if (IdUser.HasValue)
                yield return new TicketVisibilitySettingsIdUserFilter(IdUser.Value);
            if (Search != null)
                yield return new TicketVisibilitySettingsFullNameAndUserNameFilter(Search);
        }

        public int? IdUser { get; set; }
        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }
    }
}
