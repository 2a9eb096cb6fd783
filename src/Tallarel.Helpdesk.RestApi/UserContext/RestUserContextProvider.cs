/*
 * Copies the signed-in user's id into the shared origin context on each request, marking the
 * origin as Helpdesk; Install appends the hook to the end of the before-request pipeline.
 */
using System;

using Tallarel.Helpdesk.DomainCore.OriginContext;

using Nancy;
using Nancy.Bootstrapper;

namespace Tallarel.Helpdesk.RestApi.UserContext {
	public class RestUserContextProvider {
		private readonly OriginContext _currentContext;

		public RestUserContextProvider(IOriginContext currentContext) {
			// The cast requires the injected context to be the concrete OriginContext, whose
			// Origin this provider writes.
			_currentContext = (OriginContext)currentContext;
		}

		public static void Install(IPipelines pipelines, Func<RestUserContextProvider> getCurrentProvider) {
		    // The factory runs per request, and appending lets items already in the pipeline run
		    // first.
		    pipelines.BeforeRequest.AddItemToEndOfPipeline(ctx => getCurrentProvider.Invoke().SetUserId(ctx));
		}

		private Response SetUserId(NancyContext ctx) {
			// Anonymous requests leave the origin unset; returning null lets Nancy continue to the
			// route.
			if (ctx.CurrentUser == null)
				return null;

            // The cast assumes CurrentUser is a UserIdentity.
            var user = (UserIdentity)ctx.CurrentUser;
			_currentContext.Origin = new Origin(OriginType.Helpdesk)
				{
					UserId = user.User.Id
				};

		    return null;
		}
	}
}
