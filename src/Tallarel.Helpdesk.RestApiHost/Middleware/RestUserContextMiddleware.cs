/*
 * Sets the request's origin before the rest of the pipeline runs: a signed-in user's identity
 * gives a user origin carrying that user, and otherwise the origin is anonymous.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.RestApi;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Extensions;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Microsoft.Owin;
using System.Threading.Tasks;
using Tallarel.HelpDesk.Domain.Model.OriginContext;

namespace Tallarel.Helpdesk.RestApiHost.Middleware
{
    public sealed class RestUserContextMiddleware : BaseMiddleware
    {
        public RestUserContextMiddleware(OwinMiddleware next) : base(next)
        {
        }
        public override Task Invoke(IOwinContext context)
        {
            // The identity is null when no user has signed in; such requests are marked with an
            // anonymous origin.
            var identity = context.GetUserIdentity<UserIdentity>();
            // The origin is written to the IOriginContext resolved from this request's container.
            var originContext = GetContainer(context).Resolve<IOriginContext>();
            if (identity!=null)
            {
                originContext.Origin = new Origin(Helpdesk.DomainModel.OriginType.User)
                {
                    User = identity.User
                };
            }
            else
            {
                originContext.Origin = new Origin(Helpdesk.DomainModel.OriginType.Anonymous);
            }
            
            // The origin is set before the next step runs, so it is in place for everything later
            // in the pipeline.
            return Next.Invoke(context);
        }
    }
}
