/*
 * Holds the ticket query criteria as optional arrays and nullable values. The TypeConverter
 * attribute routes conversion through GenericFromJsonConverter for this type. Several members have
 * the shapes that the filter constructors in this folder take: int[] for DepartmentFilter,
 * FixedAssetFilter and RelatedFilter, and a DateFilterType for CreationDateFilter.
 */
using System;
using System.ComponentModel;
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    [TypeConverter(typeof(GenericFromJsonConverter<TicketQueryModel>))]
    public class TicketQueryModel
    {
        public int[] AssigneeId { get; set; }
        public Guid[] CategoryId { get; set; }
        public Guid[] Id { get; set; }
        public Guid[] PriorityId { get; set; }
        public int[] RelatedId { get; set; }
        /// <summary>
        /// Nullable, so having no creation-date criterion can be told apart from any DateFilterType
        /// value.
        /// </summary>
        public DateFilterType? CreationDateFilter { get; set; }
        public int[] RequesterId { get; set; }
        public TicketStatus[] Status { get; set; }
        public ApprovalResultTypeFilter[] ApprovalDecision { get; set; }
        public Guid? ViewId { get; set; }
        public ViewType? ViewType { get; set; }
        public int[] WatcherId { get; set; }
        public int[] DepartmentId { get; set; }
        public int[] FixedAssetId { get; set; }
        /// <summary>
        /// Each entry carries text that TicketCustomFieldFilter parses according to the field's
        /// type.
        /// </summary>
        public TicketCustomFieldSpecificationModel[] CustomFields { get; set; }
    }
}
