// Stand-in for Microsoft.AspNet.SignalR 2's Hub, HubCallerContext and IHub: the base class of the
// service's hubs. The dispatcher (HubDispatcher.cs) creates one hub instance per call and fills
// Context and Groups before it runs OnConnected, OnDisconnected or a hub method.
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHub : IDisposable
    {
        HubCallerContext Context { get; set; }

        IGroupManager Groups { get; set; }

        Task OnConnected();

        Task OnDisconnected(bool stopCalled);
    }
}

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub : IHub
    {
        public HubCallerContext Context { get; set; }

        public IGroupManager Groups { get; set; }

        public virtual Task OnConnected() => Task.FromResult(0);

        public virtual Task OnDisconnected(bool stopCalled) => Task.FromResult(0);

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class HubCallerContext
    {
        public HubCallerContext(IRequest request, string connectionId)
        {
            Request = request;
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; }

        public IRequest Request { get; }
    }
}
