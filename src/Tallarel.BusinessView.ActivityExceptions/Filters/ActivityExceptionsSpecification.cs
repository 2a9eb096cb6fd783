/*
 * Builds the filters for an activity exceptions query from optional text-search settings, yielding
 * at most one filter that wraps those settings.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.ActivityExceptions.Filters
{
    public class ActivityExceptionsSpecification : ISpecification<ActivityException>
    {
        public TextSearchSettings<ActivityExceptionsSearchSpecification> Search { get; set; }
        public IEnumerable<IFilter<ActivityException>> AsEnumerableFilters()
        {
            // With no settings or no fields, the iterator yields nothing, so callers get an
            // unfiltered query.
            if (Search != null && Search.Fields != null && Search.Fields != null)
            {
                yield return new ActivityExceptionsSpecificationFilter(Search);
            }
        }
    }

    public class ActivityExceptionsSearchSpecification
    {
        public string Name { get; set; }
    }
}
