/*
 * An activity exception for one website, by Id, with a navigation property to it.
 */
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.DomainModel.ActivityExceptions
{
    public class WebsiteActivityException : ActivityException
    {
        public int WebsiteId { get; set; }
        public virtual Websites.Website Website { get; set; }
    }
}
