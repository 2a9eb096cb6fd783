/*
 * An expression filter that keeps only the MyTickets, WatchedTickets and NeedsMyApproval views.
 * Because it is an expression tree, a LINQ provider can translate it instead of running it in
 * memory.
 */
using System;
using System.Linq.Expressions;

using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Views
{
    public class EndUserViewFilter : IFilter<View>
    {
        public Expression<Func<View, bool>> Filter => view => view.ViewType == ViewType.MyTickets || view.ViewType == ViewType.WatchedTickets || view.ViewType == ViewType.NeedsMyApproval;
    }
}
