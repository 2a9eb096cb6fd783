/*
 * Sort definition for custom field forms keyed on the LastUpdate DateTime, with the asc flag
 * handed unchanged to the AOrder base class.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms
{
    public class LastUpdateOrder : AOrder<DomainModel.CustomFieldForms.CustomFieldForm, DateTime>
    {
        public LastUpdateOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<DomainModel.CustomFieldForms.CustomFieldForm, DateTime>> OrderFunc =>
            customFieldForm => customFieldForm.LastUpdate;
    }
}
