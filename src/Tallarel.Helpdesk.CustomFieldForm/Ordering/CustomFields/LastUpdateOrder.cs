/*
 * Sort on CustomField.LastUpdateDate, the field entity's counterpart of the form's LastUpdate,
 * with the direction taken from the constructor flag.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields
{
    public class LastUpdateOrder : AOrder<CustomField, DateTime>
    {
        public LastUpdateOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<CustomField, DateTime>> OrderFunc =>
            customFieldForm => customFieldForm.LastUpdateDate;
    }
}
