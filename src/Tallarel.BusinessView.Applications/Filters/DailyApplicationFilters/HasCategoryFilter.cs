/*
 * Filter keeping daily activity rows whose application has a category when built with true, or has
 * no category when built with false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class HasCategoryFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private readonly bool _value;

        public HasCategoryFilter(bool value)
        {
            _value = value;
        }

        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter
        {
            get
            {
                // The getter picks one of two fixed expressions. The cast gives the conditional
                // operator a type, because the two lambdas alone have none. Unlike CategoryFilter,
                // this does not check Application for null.
                return _value ? (Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>>)(x => x.Application.Category != null) : x => x.Application.Category == null;
            }
        }
    }
}
