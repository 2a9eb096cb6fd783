/*
 * Keeps group application rows whose productivity level equals the one given, comparing the enum
 * values as integers.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class ProductivityTypeFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly ProductivityLevel _productivityLevel;

        public ProductivityTypeFilter(ProductivityLevel productivityLevel)
        {
            _productivityLevel = productivityLevel;
        }

        /// <summary>
        /// Setting ProductivityType on UnifiedApplicationsInGroupSpecification is what creates this
        /// filter.
        /// </summary>
        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter =>
            x => (int)x.ProductivityLevel == (int)_productivityLevel;
    }
}
