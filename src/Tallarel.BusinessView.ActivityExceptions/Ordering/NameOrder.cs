using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.ActivityExceptions.Ordering
{
    /// <summary>
    /// Orders exceptions by the friendly name of the application or website they are for.
    /// </summary>
    public class NameOrder : AOrder<ActivityException, string>
    {
        public NameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ActivityException, string>> OrderFunc
        {
            get
            {
                return exc => exc is ApplicationActivityException
                    ? (exc as ApplicationActivityException).Application.FriendlyName
                    : (exc as WebsiteActivityException).Website.FriendlyName;
            }
        }
    }
}
