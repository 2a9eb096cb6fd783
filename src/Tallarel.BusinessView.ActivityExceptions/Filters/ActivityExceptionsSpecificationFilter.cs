using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.ActivityExceptions.Filters
{
    /// <summary>
    /// Keeps the exceptions whose application or website friendly name contains the searched name;
    /// case-insensitive unless the search says otherwise.
    /// </summary>
    public class ActivityExceptionsSpecificationFilter : IFilter<ActivityException>
    {
        private readonly TextSearchSettings<ActivityExceptionsSearchSpecification> _search;

        public ActivityExceptionsSpecificationFilter(TextSearchSettings<ActivityExceptionsSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<ActivityException, bool>> Filter
        {
            get
            {
                // A null search name becomes empty, and Contains with an empty string matches
                // every exception, so an empty search keeps all rows.
                var name = _search.Fields.Name ?? string.Empty;
                if (_search.CaseSensitive)
                {
                    // Any exception that is not an ApplicationActivityException is read as a
                    // WebsiteActivityException.
                    return exc => (exc is ApplicationActivityException
                        ? (exc as ApplicationActivityException).Application.FriendlyName
                        : (exc as WebsiteActivityException).Website.FriendlyName).Contains(name);
                }

                // The search text is lowered once here, so only the friendly name is lowered
                // inside the expression. For example, "Excel" against "MS Excel" compares "excel"
                // with "ms excel" and matches.
                name = name.ToLower();
                return exc => (exc is ApplicationActivityException
                    ? (exc as ApplicationActivityException).Application.FriendlyName
                    : (exc as WebsiteActivityException).Website.FriendlyName).ToLower().Contains(name);
            }
        }
    }
}
