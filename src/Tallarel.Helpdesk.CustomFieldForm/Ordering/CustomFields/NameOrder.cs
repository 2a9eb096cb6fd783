/*
 * Sorts custom fields by Name; the asc parameter defaults to true when the constructor is called
 * without an argument.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields
{
    public class NameOrder : AOrder<CustomField, string>
    {
        public NameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<CustomField, string>> OrderFunc =>
            customFieldForm => customFieldForm.Name;
    }
}
