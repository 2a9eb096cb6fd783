/*
 * Sorts activity exceptions by creation timestamp, ascending unless false is passed. The
 * expression form lets a LINQ provider translate the sort.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;

namespace Tallarel.BusinessView.ActivityExceptions.Ordering
{
    public class CreationDateOrdering:AOrder<ActivityException, DateTime>
    {
        public CreationDateOrdering(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ActivityException, DateTime>> OrderFunc
        {
            get { return exc => exc.CreationDateTime; }
        }
    }
}
