/*
 * Reads the optional "User-Language" request header and stores the matching Culture in the culture
 * context before any other before-request item runs. A missing or empty header stores null. A
 * value that does not parse as a Culture ends the request at once with 400 Bad Request, the error
 * message as reason phrase, so the route is never reached.
 */
using System;
using System.Linq;

using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CultureContext;

using Nancy;
using Nancy.Bootstrapper;

namespace Tallarel.Helpdesk.RestApi.UserContext {
	public class UserLanguageContextProvider {
		private const string UserCultureHeaderName = "User-Language";

		private readonly ICultureContext _cultureContext;

		public UserLanguageContextProvider(ICultureContext cultureContext) {
			_cultureContext = cultureContext;
		}

		public static void Install(IPipelines pipelines, Func<UserLanguageContextProvider> getCurrentContext) {
			// Putting the hook at the start sets the culture before the other before-request items
			// run.
			pipelines.BeforeRequest.AddItemToStartOfPipeline(context => getCurrentContext.Invoke().SetCulture(context));
		}

		private Response SetCulture(NancyContext context) {
			// SingleOrDefault gives null when the header is absent.
			string cultureVariable = context.Request.Headers[UserCultureHeaderName].SingleOrDefault();
			try {
				Culture? mappedCulture = MapUserLanguage(cultureVariable);
				_cultureContext.Culture = mappedCulture;
				return null;
			} catch(ArgumentException exception){
				// Returning a response instead of null short-circuits the pipeline, so the client
				// gets 400.
				return new Response() {
	                ReasonPhrase = exception.Message
	            }.WithStatusCode(HttpStatusCode.BadRequest);
			}
		}

		private Culture? MapUserLanguage(string cultureString) {
			if (string.IsNullOrEmpty(cultureString)) {
				return null;
			}

			Culture culture;
			// Parsing ignores case, e.g. "en" matches a member named En, and numeric text also
			// parses.
			if (!Enum.TryParse(cultureString, true, out culture)) {
				throw new ArgumentException(string.Format("Invalid culture: {0}", cultureString), "cultureString");
			}

			return culture;
		}
	}
}
