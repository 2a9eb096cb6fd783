/*
 * Sorts custom field forms by Name; unlike the other orders, its asc parameter is optional and
 * defaults to true, so new NameOrder() passes true to the base.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms
{
    public class NameOrder : AOrder<DomainModel.CustomFieldForms.CustomFieldForm, string>
    {
        public NameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<DomainModel.CustomFieldForms.CustomFieldForm, string>> OrderFunc =>
            customFieldForm => customFieldForm.Name;
    }
}
