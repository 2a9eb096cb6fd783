/*
 * Sets the request culture through UserLanguageContextProvider from the request's container. An
 * ArgumentException from that step ends the request with status 400 and the exception message as
 * reason phrase, and later stages never run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Tallarel.nVision.Web.RestApi.UserContext;
using Microsoft.Owin;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage]
    public sealed class UserLanguageMiddleware : BaseMiddleware
    {
        public UserLanguageMiddleware(OwinMiddleware next) : base(next)
        {

        }

        public override Task Invoke(IOwinContext context)
        {
            try
            {
                var container = GetContainer(context);
                container.Resolve<UserLanguageContextProvider>().SetCulture(context);
            }
            catch (ArgumentException exception)
            {
                context.Response.StatusCode = 400;
                // Line breaks become spaces because the reason phrase has to fit on the single
                // status line.
                context.Response.ReasonPhrase = exception.Message.Replace(Environment.NewLine, " ");
                // Returning a completed task without calling Next ends the request here.
                return Task.CompletedTask;
            }

            return Next.Invoke(context);
        }
    }
}
