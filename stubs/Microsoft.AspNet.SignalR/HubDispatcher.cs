// Stand-in for Microsoft.AspNet.SignalR 2's hub dispatcher: finds the hubs a connection names
// (through the registered IAssemblyLocator), asks the hub pipeline whether it may connect, runs the
// hubs' OnConnected/OnDisconnected and the hub methods that the client invokes with
// {"H":hub,"M":method,"A":args,"I":id}, answering {"I":id,"R":result} or {"I":id,"E":error}.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.AspNet.SignalR
{
    internal class HubDispatcher
    {
        private static readonly ConcurrentDictionary<string, HubDescriptor> Hubs = new ConcurrentDictionary<string, HubDescriptor>(StringComparer.OrdinalIgnoreCase);
        private readonly HubConfiguration _configuration;

        public HubDispatcher(HubConfiguration configuration)
        {
            _configuration = configuration;
        }

        private static HubPipeline Pipeline => (HubPipeline)GlobalHost.HubPipeline;

        /// <summary>Asks the pipeline whether the request may connect to each hub named in its
        /// connectionData; null when a hub is unknown or authorization refuses.</summary>
        public IDictionary<HubDescriptor, IRequest> Authorize(IDictionary<string, object> environment)
        {
            var hubs = new Dictionary<HubDescriptor, IRequest>();
            foreach (var hub in ParseHubNames(new ServerRequest(environment).QueryString["connectionData"]).Select(FindHub))
            {
                // Each hub gets its own view of the request, so what one authorization stores in
                // its Environment does not collide with another's.
                var request = new ServerRequest(new Dictionary<string, object>(environment));
                if (hub == null || hubs.ContainsKey(hub) || !Pipeline.AuthorizeConnect(hub, request))
                {
                    return null;
                }

                hubs.Add(hub, request);
            }

            return hubs.Count == 0 ? null : hubs;
        }

        /// <summary>Opens the connection and runs its hubs' OnConnected; null when the id is taken.</summary>
        public async Task<ClientConnection> Open(string connectionId, IDictionary<HubDescriptor, IRequest> hubs, Func<string, Task> send)
        {
            var connection = new ClientConnection(connectionId, hubs, send);
            if (!GlobalHost.Connected.TryAdd(connection))
            {
                return null;
            }

            try
            {
                foreach (var hub in hubs.Keys)
                {
                    using (var instance = Create(hub, connection))
                    {
                        await instance.OnConnected().ConfigureAwait(false);
                    }
                }
            }
            catch
            {
                GlobalHost.Connected.Remove(connectionId);
                throw;
            }

            return connection;
        }

        public async Task Disconnect(ClientConnection connection, bool stopCalled)
        {
            try
            {
                foreach (var hub in connection.Hubs.Keys)
                {
                    using (var instance = Create(hub, connection))
                    {
                        await instance.OnDisconnected(stopCalled).ConfigureAwait(false);
                    }
                }
            }
            finally
            {
                GlobalHost.Connected.Remove(connection.ConnectionId);
            }
        }

        public async Task<string> Invoke(ClientConnection connection, string text)
        {
            var call = JObject.Parse(text);
            var id = (string)call["I"];
            var hubName = (string)call["H"];
            var methodName = (string)call["M"];
            var args = (call["A"] as JArray)?.ToArray() ?? new JToken[0];
            var answer = new JObject { ["I"] = id };

            var hub = connection.Hubs.Keys.FirstOrDefault(h => string.Equals(h.Name, hubName, StringComparison.OrdinalIgnoreCase));
            var method = hub?.HubType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => string.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase)
                                     && !m.IsSpecialName
                                     && m.GetBaseDefinition().DeclaringType != typeof(Hub)
                                     && m.DeclaringType != typeof(object)
                                     && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                answer["E"] = $"'{methodName}' method could not be resolved on hub '{hubName}'.";
                return answer.ToString(Formatting.None);
            }

            using (var instance = Create(hub, connection))
            {
                if (!Pipeline.AuthorizeInvoke(new InvokerContext(instance)))
                {
                    answer["E"] = $"Caller is not authorized to invoke the {method.Name} method on {hub.Name}.";
                    return answer.ToString(Formatting.None);
                }

                try
                {
                    var parameters = method.GetParameters();
                    // Arguments are converted, and results serialized at the later FromObject
                    // call, with Json.NET's default serializer. SignalR 2 uses the JsonSerializer
                    // registered in its dependency resolver.
                    var values = args.Select((arg, i) => arg.ToObject(parameters[i].ParameterType)).ToArray();
                    var result = method.Invoke(instance, values);
                    if (result is Task task)
                    {
                        await task.ConfigureAwait(false);
                        result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
                    }

                    if (method.ReturnType != typeof(void) && method.ReturnType != typeof(Task))
                    {
                        answer["R"] = result == null ? JValue.CreateNull() : JToken.FromObject(result);
                    }
                }
                catch (Exception exception)
                {
                    var error = exception is TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception;
                    answer["E"] = _configuration.EnableDetailedErrors ? error.Message : $"There was an error invoking Hub method '{hub.Name}.{method.Name}'.";
                }
            }

            return answer.ToString(Formatting.None);
        }

        private static IHub Create(HubDescriptor hub, ClientConnection connection)
        {
            // Only Context and Groups are filled, so the hub has no Clients to call back with.
            // SignalR 2 also gives each hub instance its Clients.
            var instance = (IHub)Activator.CreateInstance(hub.HubType);
            instance.Context = new HubCallerContext(connection.Hubs[hub], connection.ConnectionId);
            instance.Groups = new HubContext(GlobalHost.Connected, hub.Name);
            return instance;
        }

        private static IEnumerable<string> ParseHubNames(string connectionData)
        {
            if (string.IsNullOrEmpty(connectionData))
            {
                return new string[0];
            }

            return JArray.Parse(connectionData).Select(hub => (string)hub["name"]).ToList();
        }

        private static HubDescriptor FindHub(string name)
        {
            if (name == null)
            {
                return null;
            }

            if (Hubs.TryGetValue(name, out var found))
            {
                return found;
            }

            var locator = (IAssemblyLocator)GlobalHost.DependencyResolver.GetService(typeof(IAssemblyLocator)) ?? new DefaultAssemblyLocator();
            var type = locator.GetAssemblies()
                .SelectMany(LoadableTypes)
                .FirstOrDefault(t => typeof(IHub).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(HubDescriptor.NameOf(t), name, StringComparison.OrdinalIgnoreCase));
            return type == null ? null : Hubs.GetOrAdd(name, _ => new HubDescriptor { Name = HubDescriptor.NameOf(type), HubType = type });
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }

        private class InvokerContext : IHubIncomingInvokerContext
        {
            public InvokerContext(IHub hub)
            {
                Hub = hub;
            }

            public IHub Hub { get; }
        }
    }
}
