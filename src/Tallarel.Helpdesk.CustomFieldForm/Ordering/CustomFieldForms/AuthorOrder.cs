/*
 * Sort key for custom field forms: the creator's UserName, reached through the Creator navigation
 * property, with the direction flag passed to the AOrder base.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.CustomFieldForm.Ordering.CustomFieldForms
{
    public class AuthorOrder : AOrder<DomainModel.CustomFieldForms.CustomFieldForm, string>
    {
        public AuthorOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<DomainModel.CustomFieldForms.CustomFieldForm, string>> OrderFunc =>
            customFieldForm => customFieldForm.Creator.UserName;
    }
}
