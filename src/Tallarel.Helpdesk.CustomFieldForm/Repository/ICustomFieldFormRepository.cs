/*
 * Repository contract for custom field forms, combining id-based, async, and filtered and ordered
 * reads with add and update and two deletes: one for a whole form and one for a single form item.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.Repository
{
    public interface ICustomFieldFormRepository : IReadingRepository<Guid, Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm>, IReadingRepositoryAsync<Guid, DomainModel.CustomFieldForms.CustomFieldForm>, IReadingWithFiltersAndOrderingRepository<Guid, DomainModel.CustomFieldForms.CustomFieldForm>
    {
        /// <summary>
        /// DomainModel.CustomFieldForms is spelled out because a bare CustomFieldForm here resolves
        /// to the enclosing namespace, not to the entity.
        /// </summary>
        DomainModel.CustomFieldForms.CustomFieldForm Add(DomainModel.CustomFieldForms.CustomFieldForm model);

        DomainModel.CustomFieldForms.CustomFieldForm Update(DomainModel.CustomFieldForms.CustomFieldForm entity);

        void Delete(Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm entity);

        void Delete(CustomFieldFormItem entity);
    }
}
