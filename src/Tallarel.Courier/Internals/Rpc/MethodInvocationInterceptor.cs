using Castle.DynamicProxy;

namespace Tallarel.Courier.Internals.Rpc
{
    class MethodInvocationInterceptor : IInterceptor
    {
        readonly Connections.AbstractConnection _owner;

        public MethodInvocationInterceptor(Connections.AbstractConnection owner)
        {
            _owner = owner;
        }

        public void Intercept(IInvocation invocation)
        {
            // The remote call finishes before the return type is checked, so void methods still
            // block on the round trip and any failure it raises. The peer finds the method by the
            // full name of its interface and its own name.
            var result = _owner.Call(invocation.Method.DeclaringType.FullName + "." + invocation.Method.Name, invocation.Arguments);
            if (invocation.Method.ReturnType == typeof(void))
            {
                return;
            }
            // The result comes back untyped and is converted here to the intercepted method's
            // declared return type.
            var serializer = new JsonMessageSerializer();
            invocation.ReturnValue = serializer.DeserializeResult(result, invocation.Method.ReturnType);
        }
    }
}
