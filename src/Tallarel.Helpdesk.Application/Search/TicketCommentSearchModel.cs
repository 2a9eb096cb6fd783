/*
 * Holds ticket comment search criteria; creation bounds, creator and status are nullable so each
 * can be left unset, and GenericFromJsonConverter is registered as its TypeConverter.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;
using System.ComponentModel;

namespace Tallarel.Helpdesk.Application.Search
{
    [TypeConverter(typeof(GenericFromJsonConverter<TicketCommentSearchModel>))]
    public class TicketCommentSearchModel
    {
        public string Id { get; set; }
        public string Comment { get; set; }
        public DateTime? CreatedFrom { get; set; }
        public DateTime? CreatedTo { get; set; }
        public int? CreatorId { get; set; }
        public CommentStatus? Status { get; set; }
    }
}
