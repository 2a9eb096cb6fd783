using System.Net.Http;
using System.Web.Http.Controllers;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.nVision.Web.RestApi.Binders
{
    /// <summary>
    /// A request body whose model type is chosen by the action. Bind reads the body with the
    /// configuration's formatters as T and writes the route and query values onto it, as
    /// [FromBodyAndUri] does.
    /// </summary>
    public class DeferredBinding
    {
        private readonly HttpActionContext _actionContext;
        private readonly byte[] _body;

        public DeferredBinding(HttpActionContext actionContext, byte[] body)
        {
            _actionContext = actionContext;
            _body = body;
        }

        /// <summary>
        /// A missing body or one that does not read as T throws ArgumentException of T (400).
        /// </summary>
        public T Bind<T>()
        {
            if (_body == null || _body.Length == 0)
            {
                throw new ArgumentException<T>("Missing request body");
            }

            var content = new ByteArrayContent(_body);
            content.Headers.ContentType = _actionContext.Request.Content.Headers.ContentType;

            T model;
            try
            {
                model = content.ReadAsAsync<T>(_actionContext.ControllerContext.Configuration.Formatters).Result;
            }
            catch (System.Exception exception)
            {
                throw new ArgumentException<T>(exception.GetBaseException().Message);
            }

            if (model != null)
            {
                FromBodyAndUriParameterBinding.FillFromUri(model, _actionContext,
                    (property, exception) => throw new ArgumentException<T>(property + ": " + exception.GetBaseException().Message));
            }

            return model;
        }
    }
}
