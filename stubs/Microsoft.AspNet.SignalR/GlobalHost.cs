// Stand-in for Microsoft.AspNet.SignalR 2's GlobalHost, HubConfiguration and dependency resolver:
// the process-wide connection manager, hub pipeline and service registrations (IAssemblyLocator).
using System;
using System.Collections.Concurrent;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;

namespace Microsoft.AspNet.SignalR
{
    public static class GlobalHost
    {
        private static readonly ConnectionManager Connections = new ConnectionManager();

        public static IDependencyResolver DependencyResolver { get; } = new DefaultDependencyResolver();

        public static IConnectionManager ConnectionManager => Connections;

        public static IHubPipeline HubPipeline { get; } = new HubPipeline();

        internal static ConnectionManager Connected => Connections;
    }

    public class HubConfiguration
    {
        /// <summary>Wraps the negotiate answer in the request's <c>callback</c> function.</summary>
        public bool EnableJSONP { get; set; }

        /// <summary>Sends the exception message of a failed hub method to the caller.</summary>
        public bool EnableDetailedErrors { get; set; }
    }

    public interface IDependencyResolver
    {
        object GetService(Type serviceType);

        void Register(Type serviceType, Func<object> activator);
    }

    internal class DefaultDependencyResolver : IDependencyResolver
    {
        private readonly ConcurrentDictionary<Type, Func<object>> _activators = new ConcurrentDictionary<Type, Func<object>>();

        public object GetService(Type serviceType) => _activators.TryGetValue(serviceType, out var activator) ? activator() : null;

        public void Register(Type serviceType, Func<object> activator) => _activators[serviceType] = activator;
    }
}
