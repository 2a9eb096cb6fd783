/*
 * Base for email template data typed to this domain's User, adding the BusinessView name.
 */
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Domain.Model.Utils.Email
{
    public abstract class ATemplateData: ATemplateData<User>
    {
        public string BusinessViewName { get; set; }
    }
}
