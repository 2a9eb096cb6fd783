/*
 * Keeps settings rows whose User.Id equals the id given at construction. Because it is an
 * expression tree, a LINQ provider can translate it rather than run it in memory.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Filtering
{
    public class TicketVisibilitySettingsIdUserFilter : IFilter<UserTicketVisibilitySettings>
    {
        private readonly int _idUser;

        public TicketVisibilitySettingsIdUserFilter(int idUser)
        {
            _idUser = idUser;
        }


        public Expression<Func<UserTicketVisibilitySettings, bool>> Filter =>
            settings => settings.User.Id == _idUser;
    }
}
