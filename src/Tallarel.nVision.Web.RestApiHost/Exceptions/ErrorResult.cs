/*
 * Action result that writes an error model as JSON with a fixed status code. It always uses a
 * JsonMediaTypeFormatter, whatever the request's Accept header, and links the response to the
 * originating request.
 */
#region Using Directives

using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.nVision.Web.Exceptions.RestModel;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Exceptions
{
    public class ErrorResult : IHttpActionResult
    {
        private readonly object _error;
        private readonly HttpRequestMessage _request;
        private readonly HttpStatusCode _statusCode;

        public ErrorResult(ErrorRestModel error, HttpRequestMessage request, HttpStatusCode statusCode)
        {
            _error = error;
            _request = request;
            _statusCode = statusCode;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            var response = new HttpResponseMessage(_statusCode)
            {
                Content = new ObjectContent<object>(_error, new JsonMediaTypeFormatter()),
                RequestMessage = _request
            };

            // The response is fully built already, so a completed task is returned and
            // cancellationToken is never consulted.
            return Task.FromResult(response);
        }
    }
}
