// Stand-in for Microsoft.Owin.Hosting's WebApp (the package and its HttpListener server are not
// served here): builds the OWIN pipeline and serves it over HTTP on System.Net.HttpListener.
using System;
using System.Net;
using System.Reflection;
using Microsoft.Owin.Builder;
using Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        /// <summary>Listens on url (such as "http://+:8080/") until the result is disposed. A
        /// listener that cannot start throws an exception whose InnerException is the
        /// HttpListenerException; a socket error comes as it is.</summary>
        public static IDisposable Start(string url, Action<IAppBuilder> startup)
        {
            var server = new HttpListenerServer(url);
            var builder = new AppBuilder();
            server.Describe(builder.Properties);
            startup(builder);
            var app = (AppFunc)builder.Build(typeof(AppFunc));
            try
            {
                server.Start(app);
            }
            catch (HttpListenerException e)
            {
                server.Dispose();
                throw new TargetInvocationException("The HTTP listener could not start on " + url, e);
            }

            return server;
        }
    }
}
