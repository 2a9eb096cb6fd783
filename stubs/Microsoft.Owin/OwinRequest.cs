// Stand-in for Microsoft.Owin's IOwinRequest and OwinRequest (the package is not served here):
// the request half of the OWIN environment, read and written under the standard owin.* keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Microsoft.Owin
{
    /// <summary>
    /// Declares a subset: Microsoft.Owin's IOwinRequest also has members such as RemoteIpAddress,
    /// LocalPort, User, Context and ReadFormAsync, which this stub lacks.
    /// </summary>
    public interface IOwinRequest
    {
        IDictionary<string, object> Environment { get; }

        string Method { get; set; }

        string Scheme { get; set; }

        bool IsSecure { get; }

        HostString Host { get; }

        PathString PathBase { get; set; }

        PathString Path { get; set; }

        QueryString QueryString { get; set; }

        IReadableStringCollection Query { get; }

        Uri Uri { get; }

        IHeaderDictionary Headers { get; }

        RequestCookieCollection Cookies { get; }

        string ContentType { get; }

        Stream Body { get; set; }

        CancellationToken CallCancelled { get; }
    }

    public class OwinRequest : IOwinRequest
    {
        public OwinRequest(IDictionary<string, object> environment)
        {
            Environment = environment;
        }

        public IDictionary<string, object> Environment { get; }

        public string Method
        {
            get => Get<string>("owin.RequestMethod");
            set => Environment["owin.RequestMethod"] = value;
        }

        public string Scheme
        {
            get => Get<string>("owin.RequestScheme");
            set => Environment["owin.RequestScheme"] = value;
        }

        public bool IsSecure => string.Equals(Scheme, "https", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// When the Host header is missing this gives an empty host, unlike Microsoft.Owin, which
        /// falls back to the server's local address and port.
        /// </summary>
        public HostString Host => new HostString(Headers["Host"]);

        public PathString PathBase
        {
            get => new PathString(Get<string>("owin.RequestPathBase"));
            set => Environment["owin.RequestPathBase"] = value.Value ?? string.Empty;
        }

        public PathString Path
        {
            get => new PathString(Get<string>("owin.RequestPath"));
            set => Environment["owin.RequestPath"] = value.Value ?? string.Empty;
        }

        public QueryString QueryString
        {
            get => new QueryString(Get<string>("owin.RequestQueryString"));
            set => Environment["owin.RequestQueryString"] = value.Value ?? string.Empty;
        }

        public IReadableStringCollection Query => ReadableStringCollection.ParseQuery(QueryString.Value);

        public Uri Uri => new Uri(Scheme + "://" + Host + PathBase + Path + QueryString);

        public IHeaderDictionary Headers => new HeaderDictionary(Dictionary("owin.RequestHeaders"));

        public RequestCookieCollection Cookies => new RequestCookieCollection(Headers.GetValues("Cookie"));

        public string ContentType => Headers["Content-Type"];

        public Stream Body
        {
            get => Get<Stream>("owin.RequestBody");
            set => Environment["owin.RequestBody"] = value;
        }

        public CancellationToken CallCancelled => Environment.TryGetValue("owin.CallCancelled", out var value) && value is CancellationToken token ? token : CancellationToken.None;

        private T Get<T>(string key) => Environment.TryGetValue(key, out var value) && value is T typed ? typed : default(T);

        private IDictionary<string, string[]> Dictionary(string key)
        {
            var headers = Get<IDictionary<string, string[]>>(key);
            if (headers == null)
            {
                headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                Environment[key] = headers;
            }

            return headers;
        }
    }
}
