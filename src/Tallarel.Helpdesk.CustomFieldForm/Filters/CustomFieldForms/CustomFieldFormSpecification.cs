/*
 * Specification for custom field forms whose AsEnumerableFilters returns a new, empty list, so a
 * repository applying its filters gets no conditions from it.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFieldForms
{
    public class CustomFieldFormSpecification : ISpecification<Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm>
    {
        public IEnumerable<IFilter<DomainModel.CustomFieldForms.CustomFieldForm>> AsEnumerableFilters()
        {
            return new List<IFilter<DomainModel.CustomFieldForms.CustomFieldForm>>();
        }
    }
}
