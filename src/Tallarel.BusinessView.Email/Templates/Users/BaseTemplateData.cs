/*
 * Shared account-email fields: administrator email, client IP, operating system and system name,
 * all public fields.
 */
using Tallarel.BusinessView.Domain.Model.Utils.Email;

namespace Tallarel.BusinessView.Email.Templates.Users
{
    public class BaseTemplateData : ATemplateData
    {
        public string AdministratorEmail;
        public string ClientIp;
        public string OperatingSystem;
        public string SystemName;
    }
}
