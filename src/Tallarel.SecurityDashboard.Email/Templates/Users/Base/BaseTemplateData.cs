/*
 * Holds the input fields shared by user templates: administrator email, client IP, operating
 * system and system name.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.SecurityDashboard.Domain.Model.Utils.Email;

namespace Tallarel.SecurityDashboard.Email.Templates.Users.Base
{
    public class BaseTemplateData : ATemplateData
    {
        public string AdministratorEmail;

        public string ClientIp;

        public string OperatingSystem;

        public string SystemName;
    }
}
