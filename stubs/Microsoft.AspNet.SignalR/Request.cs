// Stand-in for Microsoft.AspNet.SignalR 2's IRequest, INameValueCollection and Cookie: the request
// that opened a connection, read from its OWIN environment (query string and Cookie header).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// Offers only the environment, query string and cookies. SignalR 2's IRequest also exposes
    /// members such as Url, Headers, Form and User.
    /// </summary>
    public interface IRequest
    {
        IDictionary<string, object> Environment { get; }

        INameValueCollection QueryString { get; }

        IDictionary<string, Cookie> Cookies { get; }
    }

    public interface INameValueCollection
    {
        string this[string key] { get; }
    }

    public class Cookie
    {
        public Cookie(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    internal class ServerRequest : IRequest, INameValueCollection
    {
        private readonly Dictionary<string, string> _query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ServerRequest(IDictionary<string, object> environment)
        {
            Environment = environment;
            foreach (var pair in Split(environment.TryGetValue("owin.RequestQueryString", out var query) ? query as string : null, '&'))
            {
                _query[Uri.UnescapeDataString(pair.Key.Replace('+', ' '))] = Uri.UnescapeDataString(pair.Value.Replace('+', ' '));
            }

            var headers = environment.TryGetValue("owin.RequestHeaders", out var h) ? h as IDictionary<string, string[]> : null;
            var cookieHeaders = headers?.FirstOrDefault(x => string.Equals(x.Key, "Cookie", StringComparison.OrdinalIgnoreCase)).Value;
            foreach (var pair in (cookieHeaders ?? new string[0]).SelectMany(c => Split(c, ';')))
            {
                if (!Cookies.ContainsKey(pair.Key))
                {
                    Cookies[pair.Key] = new Cookie(pair.Key, Uri.UnescapeDataString(pair.Value));
                }
            }
        }

        public IDictionary<string, object> Environment { get; }

        public INameValueCollection QueryString => this;

        public IDictionary<string, Cookie> Cookies { get; } = new Dictionary<string, Cookie>(StringComparer.Ordinal);

        public string this[string key] => _query.TryGetValue(key, out var value) ? value : null;

        private static IEnumerable<KeyValuePair<string, string>> Split(string text, char separator)
        {
            foreach (var part in (text ?? string.Empty).Split(separator))
            {
                var trimmed = part.Trim();
                if (trimmed.Length == 0)
                {
                    continue;
                }

                var equals = trimmed.IndexOf('=');
                yield return equals < 0
                    ? new KeyValuePair<string, string>(trimmed, string.Empty)
                    : new KeyValuePair<string, string>(trimmed.Substring(0, equals), trimmed.Substring(equals + 1));
            }
        }
    }
}
