/*
 * Request bodies carrying a filter specification for group statistics; the ticket variant may also
 * name a view by id and type.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class FilterGroupStatsModel<TSpecification>
    {
        public TSpecification Filter { get; set; }
    }

    public class TicketFilterGroupStatsModel<TSpecification>
    {
        public TSpecification Filter { get; set; }
        public Guid? ViewId { get; set; }
        public ViewType? ViewType { get; set; }
    }
}
