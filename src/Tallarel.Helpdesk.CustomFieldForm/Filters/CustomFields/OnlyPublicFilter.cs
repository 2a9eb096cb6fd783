/*
 * Filter keeping only custom fields whose Visibility equals CustomFieldVisibility.Public, written
 * as an expression so a query provider can translate it.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Filters.CustomFields
{
    public class OnlyPublicFilter : IFilter<CustomField>
    {
        public Expression<Func<CustomField, bool>> Filter => x => x.Visibility == CustomFieldVisibility.Public;
    }
}
