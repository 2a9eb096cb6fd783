// Stand-in for Microsoft.Owin's IOwinResponse and OwinResponse (the package is not served here):
// the response half of the OWIN environment, under the standard owin.* keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Owin
{
    /// <summary>
    /// Declares a subset: Microsoft.Owin's IOwinResponse also has members such as Cookies,
    /// Redirect, OnSendingHeaders, ETag and a synchronous Write, which this stub lacks.
    /// </summary>
    public interface IOwinResponse
    {
        IDictionary<string, object> Environment { get; }

        int StatusCode { get; set; }

        string ReasonPhrase { get; set; }

        string ContentType { get; set; }

        long? ContentLength { get; set; }

        IHeaderDictionary Headers { get; }

        Stream Body { get; set; }

        Task WriteAsync(string text);

        Task WriteAsync(byte[] data, CancellationToken token);
    }

    public class OwinResponse : IOwinResponse
    {
        public OwinResponse(IDictionary<string, object> environment)
        {
            Environment = environment;
        }

        public IDictionary<string, object> Environment { get; }

        public int StatusCode
        {
            get => Environment.TryGetValue("owin.ResponseStatusCode", out var value) && value is int code ? code : 200;
            set => Environment["owin.ResponseStatusCode"] = value;
        }

        public string ReasonPhrase
        {
            get => Environment.TryGetValue("owin.ResponseReasonPhrase", out var value) ? value as string : null;
            set => Environment["owin.ResponseReasonPhrase"] = value;
        }

        public string ContentType
        {
            get => Headers["Content-Type"];
            set => Headers["Content-Type"] = value;
        }

        public long? ContentLength
        {
            get => long.TryParse(Headers["Content-Length"], out var length) ? length : null;
            set => Headers["Content-Length"] = value?.ToString();
        }

        public IHeaderDictionary Headers
        {
            get
            {
                if (!(Environment.TryGetValue("owin.ResponseHeaders", out var value) && value is IDictionary<string, string[]> headers))
                {
                    headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                    Environment["owin.ResponseHeaders"] = headers;
                }

                return new HeaderDictionary(headers);
            }
        }

        public Stream Body
        {
            get => Environment.TryGetValue("owin.ResponseBody", out var value) ? value as Stream : null;
            set => Environment["owin.ResponseBody"] = value;
        }

        public Task WriteAsync(string text) => WriteAsync(Encoding.UTF8.GetBytes(text), CancellationToken.None);

        public Task WriteAsync(byte[] data, CancellationToken token) => Body.WriteAsync(data, 0, data.Length, token);
    }
}
