/*
 * Carries optional ticket search criteria, using nullable value types and string ids so any
 * criterion can stay unset. The TypeConverter attribute lets GenericFromJsonConverter build an
 * instance from JSON text.
 */
using System.ComponentModel;
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Search
{
    [TypeConverter(typeof(GenericFromJsonConverter<TicketSearchModel>))]
    public class TicketSearchModel
    {
        public string Id { get; set; }
        public int? DisplayId { get; set; }
        public string SerializedSubject { get; set; }
        public string SerializedDescription { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Null leaves the status criterion unset, which a plain TicketStatus could not express.
        /// </summary>
        public TicketStatus? Status { get; set; }
        public string PriorityId { get; set; }
        public string CategoryId { get; set; }
        public int? RequesterId { get; set; }
        public int? AssigneeId { get; set; }
        public int? RelatedDeviceId { get; set; }
        public int? DepartmentId { get; set; }
        public int? FixedAssetId { get; set; }
        public CustomFieldSearchModel[] CustomFields { get; set; }
    }
}
