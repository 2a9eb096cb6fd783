// Stand-in for Microsoft.AspNet.SignalR 2's hub pipeline and authorization: HubDescriptor,
// AuthorizeAttribute, IAuthorizeHubConnection, IAuthorizeHubMethodInvocation, AuthorizeModule,
// GlobalHost.HubPipeline.AddModule, and IAssemblyLocator (where hubs are looked for). A connection
// is accepted only when every module authorizes it for each hub it names; a hub method runs only
// when every module authorizes the invocation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hubs
{
    public class HubDescriptor
    {
        public string Name { get; set; }

        public Type HubType { get; set; }

        /// <summary>
        /// The hub name is always the class's own type name here; SignalR 2 uses the value of a
        /// [HubName] attribute when the hub class has one.
        /// </summary>
        internal static string NameOf(Type hubType) => hubType.Name;
    }

    public interface IHubIncomingInvokerContext
    {
        IHub Hub { get; }
    }

    public interface IAuthorizeHubConnection
    {
        bool AuthorizeHubConnection(HubDescriptor hubDescriptor, IRequest request);
    }

    public interface IAuthorizeHubMethodInvocation
    {
        bool AuthorizeHubMethodInvocation(IHubIncomingInvokerContext hubIncomingInvokerContext, bool appliesToMethod);
    }

    public interface IHubPipelineModule
    {
        bool AuthorizeConnect(HubDescriptor hubDescriptor, IRequest request);

        bool AuthorizeInvoke(IHubIncomingInvokerContext context);
    }

    public interface IHubPipeline
    {
        IHubPipeline AddModule(IHubPipelineModule pipelineModule);
    }

    public interface IAssemblyLocator
    {
        IList<Assembly> GetAssemblies();
    }

    public class AuthorizeModule : IHubPipelineModule
    {
        private readonly IAuthorizeHubConnection _connectionAuthorizer;
        private readonly IAuthorizeHubMethodInvocation _invocationAuthorizer;

        public AuthorizeModule(IAuthorizeHubConnection globalConnectionAuthorizer, IAuthorizeHubMethodInvocation globalInvocationAuthorizer)
        {
            _connectionAuthorizer = globalConnectionAuthorizer;
            _invocationAuthorizer = globalInvocationAuthorizer;
        }

        /// <summary>
        /// Only the global authorizers passed in are consulted, and a null one allows everything.
        /// SignalR 2's AuthorizeModule also applies the IAuthorizeHubConnection and
        /// IAuthorizeHubMethodInvocation attributes found on the hub class and its methods.
        /// </summary>
        public bool AuthorizeConnect(HubDescriptor hubDescriptor, IRequest request) =>
            _connectionAuthorizer == null || _connectionAuthorizer.AuthorizeHubConnection(hubDescriptor, request);

        public bool AuthorizeInvoke(IHubIncomingInvokerContext context) =>
            _invocationAuthorizer == null || _invocationAuthorizer.AuthorizeHubMethodInvocation(context, true);
    }

    internal class HubPipeline : IHubPipeline
    {
        private readonly List<IHubPipelineModule> _modules = new List<IHubPipelineModule>();

        public IHubPipeline AddModule(IHubPipelineModule pipelineModule)
        {
            lock (_modules)
            {
                _modules.Add(pipelineModule);
            }

            return this;
        }

        public bool AuthorizeConnect(HubDescriptor hub, IRequest request) => Modules().All(m => m.AuthorizeConnect(hub, request));

        public bool AuthorizeInvoke(IHubIncomingInvokerContext context) => Modules().All(m => m.AuthorizeInvoke(context));

        private IHubPipelineModule[] Modules()
        {
            lock (_modules)
            {
                return _modules.ToArray();
            }
        }
    }

    internal class DefaultAssemblyLocator : IAssemblyLocator
    {
        public IList<Assembly> GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
    }
}

namespace Microsoft.AspNet.SignalR
{
    /// <summary>Decides whether a request may connect to a hub.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public abstract class AuthorizeAttribute : Attribute, IAuthorizeHubConnection
    {
        /// <summary>
        /// Abstract and connection-only in this stub. SignalR 2's AuthorizeAttribute is a concrete
        /// class that checks Users and Roles against the request's user and also implements
        /// IAuthorizeHubMethodInvocation.
        /// </summary>
        public abstract bool AuthorizeHubConnection(HubDescriptor hubDescriptor, IRequest request);
    }
}
