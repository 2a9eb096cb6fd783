/*
 * Keeps group application rows whose category has the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class CategoryFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly Guid _categoryId;

        public CategoryFilter(Guid categoryId)
        {
            _categoryId = categoryId;
        }

        /// <summary>
        /// The null check comes first, so rows without a category are dropped instead of
        /// dereferencing a null Category.
        /// </summary>
        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter =>
            x => x.Category != null && x.Category.Id == _categoryId;
    }
}
