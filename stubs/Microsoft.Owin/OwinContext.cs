// Stand-in for Microsoft.Owin's IOwinContext and OwinContext (the package is not served here): a
// typed view of the OWIN environment dictionary; every value lives in that dictionary, so any
// number of views over one request agree.
using System;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }

        IOwinRequest Request { get; }

        IOwinResponse Response { get; }

        T Get<T>(string key);

        IOwinContext Set<T>(string key, T value);
    }

    public class OwinContext : IOwinContext
    {
        public OwinContext() : this(new Dictionary<string, object>(StringComparer.Ordinal))
        {
        }

        public OwinContext(IDictionary<string, object> environment)
        {
            Environment = environment ?? throw new ArgumentNullException(nameof(environment));
            Request = new OwinRequest(environment);
            Response = new OwinResponse(environment);
        }

        public IDictionary<string, object> Environment { get; }

        public IOwinRequest Request { get; }

        public IOwinResponse Response { get; }

        public T Get<T>(string key) => Environment.TryGetValue(key, out var value) && value is T typed ? typed : default(T);

        public IOwinContext Set<T>(string key, T value)
        {
            Environment[key] = value;
            return this;
        }
    }
}
