using System;
using Microsoft.Owin;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CultureContext;

namespace Tallarel.nVision.Web.RestApi.UserContext
{
    /// <summary>
    /// Sets the request's culture from the "User-Language" header; a request without it leaves the
    /// culture null.
    /// </summary>
    public class UserLanguageContextProvider
    {
        private const string UserCultureHeaderName = "User-Language";

        private readonly ICultureContext _cultureContext;

        public UserLanguageContextProvider(ICultureContext cultureContext)
        {
            _cultureContext = cultureContext;
        }

        /// <summary>
        /// An unknown culture name throws ArgumentException, which UserLanguageMiddleware answers
        /// with 400.
        /// </summary>
        public void SetCulture(IOwinContext context)
        {
            _cultureContext.Culture = MapUserLanguage(context.Request.Headers[UserCultureHeaderName]);
        }

        private static Culture? MapUserLanguage(string cultureString)
        {
            if (string.IsNullOrEmpty(cultureString))
            {
                return null;
            }

            if (!Enum.TryParse(cultureString, true, out Culture culture))
            {
                throw new ArgumentException($"Invalid culture: {cultureString}", nameof(cultureString));
            }

            return culture;
        }
    }
}
