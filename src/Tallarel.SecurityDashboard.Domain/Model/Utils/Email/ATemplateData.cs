/*
 * Base for email template data typed to the domain User, adding a business view name.
 */
namespace Tallarel.SecurityDashboard.Domain.Model.Utils.Email
{
    using DomainModel.Users;
    using System.Net.Mail;

    public abstract class ATemplateData : Core.Domain.Model.Utils.Email.Template.ATemplateData<User>
    {
        public string BusinessViewName { get; set; }
    }
}
