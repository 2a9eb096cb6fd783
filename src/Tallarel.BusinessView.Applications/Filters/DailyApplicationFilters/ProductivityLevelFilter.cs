/*
 * Filter keeping daily activity rows whose application has exactly the given productivity level.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class ProductivityLevelFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private readonly DomainModel.ProductivityLevel _productivityLevel;

        public ProductivityLevelFilter(DomainModel.ProductivityLevel productivityLevel)
        {
            _productivityLevel = productivityLevel;
        }

        /// <summary>
        /// Rows with no Application fail the first check and are dropped without the level being
        /// compared.
        /// </summary>
        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter => x => x.Application != null && x.Application.Productivity == _productivityLevel;
    }
}
