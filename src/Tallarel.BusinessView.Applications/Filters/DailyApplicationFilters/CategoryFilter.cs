/*
 * Filter keeping daily activity rows whose application's CategoryId equals the given nullable id.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class CategoryFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private readonly Guid? _categoryId;

        public CategoryFilter(Guid? categoryId)
        {
            _categoryId = categoryId;
        }
        /// <summary>
        /// The Application null check comes first, so rows with no application are dropped before
        /// the category is compared.
        /// </summary>
        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter => x => x.Application != null && x.Application.CategoryId == _categoryId;
    }
}
