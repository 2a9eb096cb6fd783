/*
 * Builds absolute front-end links, for the login page and the set-new-password page, against the
 * configured FrontEnd_Endpoint base URI.
 */
using Tallarel.Core.App;
using System;

namespace Tallarel.SecurityDashboard.Email.Url
{
    public class UrlGenerator 
    {
        private readonly ICoreModuleConfig _emailConfiguration;


        public UrlGenerator(ICoreModuleConfig config)
        {
            _emailConfiguration = config;
        }
        
        public System.Uri GetLoginUrl()
        {
	        return new System.Uri(_emailConfiguration.FrontEnd_Endpoint, "/login");
        }

        public System.Uri SetNewPasswordUrl(string resetPasswordToken)
        {
            var resetUri = _emailConfiguration.FrontEnd_Endpoint;
            return new System.Uri(resetUri, "/ac/set-new-password/" + resetPasswordToken);
        }
	}
}
