/*
 * Orders custom fields by the UserName of their CreatorUser; this entity uses CreatorUser where
 * the form entity uses Creator.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFields
{
    public class AuthorOrder : AOrder<CustomField, string>
    {
        public AuthorOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<CustomField, string>> OrderFunc =>
            customFieldForm => customFieldForm.CreatorUser.UserName;
    }
}
