// Stand-in for Microsoft.AspNet.SignalR 2's connection manager, hub context, group manager and
// dynamic client proxy: keeps the open connections and their groups (per hub) in memory, and turns
// Clients.Group(g).<method>(args) into the JSON message {"C":id,"M":[{"H":hub,"M":method,"A":args}]}
// sent to every connection in that group.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.AspNet.SignalR.Infrastructure
{
    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : IHub;
    }

    internal class ConnectionManager : IConnectionManager
    {
        private readonly ConcurrentDictionary<string, ClientConnection> _connections = new ConcurrentDictionary<string, ClientConnection>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> _groups = new ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>();
        private long _messageId;

        public IHubContext GetHubContext<T>() where T : IHub => new HubContext(this, HubDescriptor.NameOf(typeof(T)));

        public bool TryAdd(ClientConnection connection) => _connections.TryAdd(connection.ConnectionId, connection);

        public void Remove(string connectionId)
        {
            _connections.TryRemove(connectionId, out _);
            foreach (var group in _groups.Values)
            {
                group.TryRemove(connectionId, out _);
            }
        }

        public void AddToGroup(string hubName, string connectionId, string groupName) =>
            _groups.GetOrAdd(GroupKey(hubName, groupName), _ => new ConcurrentDictionary<string, byte>())[connectionId] = 0;

        public void RemoveFromGroup(string hubName, string connectionId, string groupName)
        {
            if (_groups.TryGetValue(GroupKey(hubName, groupName), out var members))
            {
                members.TryRemove(connectionId, out _);
            }
        }

        public Task SendToGroup(string hubName, string groupName, string method, object[] args)
        {
            if (!_groups.TryGetValue(GroupKey(hubName, groupName), out var members))
            {
                return Task.FromResult(0);
            }

            var message = new JObject
            {
                ["C"] = "d-" + Interlocked.Increment(ref _messageId),
                ["M"] = new JArray(new JObject { ["H"] = hubName, ["M"] = method, ["A"] = JArray.FromObject(args) })
            }.ToString(Formatting.None);

            // The returned task waits until the message has been written to every connection in
            // the group; SignalR's task ends once the message is published, without waiting for
            // delivery.
            var sends = members.Keys
                .Select(id => _connections.TryGetValue(id, out var connection) ? connection.Send(message) : null)
                .Where(send => send != null);
            return Task.WhenAll(sends);
        }

        private static string GroupKey(string hubName, string groupName) => hubName + "." + groupName;
    }

    /// <summary>One open client connection: its id, the requests it was authorized with (per hub)
    /// and its outgoing channel, on which sends go one at a time.</summary>
    internal class ClientConnection
    {
        private readonly Func<string, Task> _send;
        private readonly SemaphoreSlim _sending = new SemaphoreSlim(1, 1);

        public ClientConnection(string connectionId, IDictionary<HubDescriptor, IRequest> hubs, Func<string, Task> send)
        {
            ConnectionId = connectionId;
            Hubs = hubs;
            _send = send;
        }

        public string ConnectionId { get; }

        public IDictionary<HubDescriptor, IRequest> Hubs { get; }

        public async Task Send(string message)
        {
            await _sending.WaitAsync().ConfigureAwait(false);
            try
            {
                await _send(message).ConfigureAwait(false);
            }
            finally
            {
                _sending.Release();
            }
        }
    }
}

namespace Microsoft.AspNet.SignalR
{
    using Microsoft.AspNet.SignalR.Infrastructure;

    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }

        IGroupManager Groups { get; }
    }

    public interface IHubConnectionContext<out T>
    {
        /// <summary>
        /// SignalR's Group also takes connection ids to leave out; this stub has no such parameter,
        /// so every member of the group gets the message.
        /// </summary>
        T Group(string groupName);
    }

    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);

        Task Remove(string connectionId, string groupName);
    }

    internal class HubContext : IHubContext, IHubConnectionContext<object>, IGroupManager
    {
        private readonly ConnectionManager _manager;
        private readonly string _hubName;

        public HubContext(ConnectionManager manager, string hubName)
        {
            _manager = manager;
            _hubName = hubName;
        }

        public IHubConnectionContext<dynamic> Clients => this;

        public IGroupManager Groups => this;

        public object Group(string groupName) => new ClientProxy(_manager, _hubName, groupName);

        /// <summary>
        /// The connection joins the group at once and the task is already complete; SignalR's task
        /// ends only when the add has been carried through its message bus.
        /// </summary>
        public Task Add(string connectionId, string groupName)
        {
            _manager.AddToGroup(_hubName, connectionId, groupName);
            return Task.FromResult(0);
        }

        public Task Remove(string connectionId, string groupName)
        {
            _manager.RemoveFromGroup(_hubName, connectionId, groupName);
            return Task.FromResult(0);
        }
    }

    /// <summary>Any method called on it is sent to the group's connections as a client method call.</summary>
    internal class ClientProxy : DynamicObject
    {
        private readonly ConnectionManager _manager;
        private readonly string _hubName;
        private readonly string _groupName;

        public ClientProxy(ConnectionManager manager, string hubName, string groupName)
        {
            _manager = manager;
            _hubName = hubName;
            _groupName = groupName;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = _manager.SendToGroup(_hubName, _groupName, binder.Name, args);
            return true;
        }
    }
}
