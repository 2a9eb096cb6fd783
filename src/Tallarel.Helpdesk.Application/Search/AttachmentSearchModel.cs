/*
 * Holds attachment search criteria with an optional size range in SizeFrom and SizeTo; conversions
 * of this type go through GenericFromJsonConverter.
 */
using Tallarel.Core.Domain.Helper;
using System.ComponentModel;

namespace Tallarel.Helpdesk.Application.Search
{
    [TypeConverter(typeof(GenericFromJsonConverter<AttachmentSearchModel>))]
    public class AttachmentSearchModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int? CreatorId { get; set; }
        public long? SizeFrom { get; set; }
        public long? SizeTo { get; set; }
    }
}
