/*
 * Base for email template data, tied to the help desk user type and adding a help desk name.
 */
#nullable disable
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.HelpDesk.Domain.Model.Utils.Email;

public abstract class ATemplateData : ATemplateData<User>
{
    public string HelpdeskName { get; set; }
}
