/*
 * Repository contract for applications keyed by int. It combines add, read, read-all and add-range
 * with changes to one application's category or productivity.
 */
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.BusinessView.DomainModel.Applications;
using System;

namespace Tallarel.BusinessView.Applications
{
    public interface IApplicationRepository : IAddingRepository<int, DomainModel.Applications.Application>, IReadingRepository<int, DomainModel.Applications.Application>, IReadingAllRepository<int, DomainModel.Applications.Application>, IAddingRangeRepository<int, DomainModel.Applications.Application>
    {
        /// <summary>
        /// Clears the category of the application with this id, the counterpart of UpdateCategory.
        /// </summary>
        void SetCategoryToNull(int getModelId);
        /// <summary>
        /// Try pattern: returns whether the id was found and passes the application out.
        /// </summary>
        bool TryGet(int id, out DomainModel.Applications.Application application);
        void UpdateCategory(int id, Guid categoryId);
        void UpdateProductivityType(int id, DomainModel.ProductivityLevel productivityType);
    }
}
