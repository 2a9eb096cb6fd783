/*
 * Repository contract for custom fields: the same three read interfaces keyed by Guid, synchronous
 * Add and Update that each return a CustomField, and an asynchronous DeleteAsync.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using System.Threading.Tasks;

namespace Tallarel.Helpdesk.CustomFieldForm.Repository
{
    public interface ICustomFieldRepository : IReadingRepository<Guid, CustomField>, IReadingRepositoryAsync<Guid, CustomField>, IReadingWithFiltersAndOrderingRepository<Guid, CustomField>
    {
        CustomField Add(CustomField model);

        CustomField Update(CustomField entity);

        Task DeleteAsync(CustomField entity);
    }
}
