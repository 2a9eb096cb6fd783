/*
 * Counts, for each given view, how many tickets match the view's conditions plus an optional
 * shared filter, and returns the counts keyed by view id. The query factory turns each condition
 * into a ticket filter, and the repository is queried separately for every view.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
   public class TicketViewStatsService : ITicketViewStatsService
   {
      private readonly ITicketRepository _ticketRepository;
      private readonly ITicketViewQueryFactory _ticketViewQueryFactory;

      public TicketViewStatsService(ITicketRepository ticketRepository, ITicketViewQueryFactory ticketViewQueryFactory)
      {
         _ticketRepository = ticketRepository;
         _ticketViewQueryFactory = ticketViewQueryFactory;
      }


      public Dictionary<Guid, int> ViewStats(IEnumerable<View> views, IFilter<Ticket> extraFilters)
      {
         // ToDictionary throws if two views share an Id, so every view passed in must have a
         // distinct Id.
         return views.ToDictionary(v => v.Id, t => ViewTicketsCount(t, extraFilters));
      }

      private int ViewTicketsCount(View view, IFilter<Ticket> extraFilters)
      {
         // For example, a view with two conditions plus a non-null extra filter sends three filter
         // functions to the repository.
         var viewConditionsFilters = view.Conditions.Select(_ticketViewQueryFactory.GetFilterFunc).ToList();

         // A null extra filter means the count rests on the view's own conditions alone.
         if (extraFilters != null)
         {
            // The same extra filter is appended to every view's list, so all counts share that
            // restriction.
            viewConditionsFilters.Add(extraFilters.Filter);
         }

         return _ticketRepository.Get(viewConditionsFilters).Count();
      }
   }
}
