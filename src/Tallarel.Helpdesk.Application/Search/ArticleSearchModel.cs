/*
 * Holds article search criteria as settable properties; the TypeConverter attribute routes
 * TypeDescriptor-based conversions of this type through GenericFromJsonConverter.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Articles;
using System.ComponentModel;

namespace Tallarel.Helpdesk.Application.Search
{
    [TypeConverter(typeof(GenericFromJsonConverter<ArticleSearchModel>))]
    public class ArticleSearchModel
    {
        public string Id { get; set; }
        public string SerializedTitle { set; get; }
        public string SerializedContent { set; get; }
        /// <summary>
        /// Nullable, so a status can be left unset.
        /// </summary>
        public ArticleStatus? Status { get; set; }
        public string CategoryId { get; set; }
    }
}
