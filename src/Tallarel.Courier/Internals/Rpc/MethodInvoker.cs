using System.Collections.Generic;
using System.Linq;
using Tallarel.Courier.Container;
using Tallarel.Courier.Internals.Exceptions;

namespace Tallarel.Courier.Internals.Rpc
{
    /// <summary>
    /// Finds the called method among the interfaces the container holds for the CourierModule
    /// classes, by the interface's full name and the method name, and runs it on the module with
    /// the arguments converted to the declared parameter types.
    /// </summary>
    internal class MethodInvoker : IMethodInvoker
    {
        private static readonly JsonMessageSerializer Serializer = new JsonMessageSerializer();

        private readonly IContainer _container;
        private readonly Dictionary<string, Method> _methods = new Dictionary<string, Method>();

        public MethodInvoker(IContainer container)
        {
            _container = container;
            foreach (var moduleType in container.GetHandlerTypes<CourierModule>().ToList())
            {
                foreach (var methodInfo in moduleType.GetMethods())
                {
                    var method = new Method(moduleType, methodInfo);
                    if (!_methods.ContainsKey(method.FullName))
                    {
                        _methods.Add(method.FullName, method);
                    }
                }
            }
        }

        public object Invoke(string method, IEnumerable<object> parameters)
        {
            if (parameters == null)
            {
                throw new ParametersArrayIsNull();
            }

            if (!_methods.TryGetValue(method, out var rpcMethod))
            {
                throw new MethodNotFound();
            }

            var values = parameters.ToList();
            if (values.Count != rpcMethod.ParametersTypes.Length)
            {
                throw new InvalidArgumentLength();
            }

            var module = _container.Resolve<CourierModule>(rpcMethod.ModuleType);
            return rpcMethod.Invoke(module, Serializer.DeserializeParams(values, rpcMethod.ParametersTypes));
        }
    }
}
