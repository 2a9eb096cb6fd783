/*
 * Builds front-end links by joining fixed paths onto the configured FrontEnd_Endpoint. One link is
 * the login page; the other is the set-new-password page with a token appended.
 */
using Tallarel.Core.App;
using System;

namespace Tallarel.BusinessView.Email.Url
{
    public class UrlGenerator
    {
        readonly ICoreModuleConfig _emailConfiguration;

        public UrlGenerator(ICoreModuleConfig config)
        {
            _emailConfiguration = config;
        }
        public Uri GetLoginUrl()
        {
            // The leading slash makes the path root-relative, so any path on the endpoint is
            // dropped: an endpoint ending in /app still yields /#/login at the host root.
            return new Uri(_emailConfiguration.FrontEnd_Endpoint, "/#/login");
        }
        public Uri SetNewPasswordUrl(string resetPasswordToken)
        {
            // The token is appended to the fragment as given; this method does not escape it.
            return new Uri(_emailConfiguration.FrontEnd_Endpoint, "/st/#/set-new-password/" + resetPasswordToken);
        }
    }
}
