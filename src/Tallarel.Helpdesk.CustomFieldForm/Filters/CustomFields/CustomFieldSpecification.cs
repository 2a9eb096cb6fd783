/*
 * Turns optional query criteria for custom fields into filters; only a non-empty Name produces
 * one, a substring NameFilter.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields
{
    public class CustomFieldSpecification : ISpecification<CustomField>
    {
        public string Name { get; set; }

        public IEnumerable<IFilter<CustomField>> AsEnumerableFilters()
        {
            // Because this method is an iterator, Name is read when the result is enumerated; a
            // null or empty Name yields an empty sequence.
            if (!string.IsNullOrEmpty(Name))
                yield return new NameFilter(Name, false);
        }
    }
}
