/*
 * Wraps a reflected module method: it caches its parameter types and a name such as "A.B.Calc.Add"
 * built from the type's full name and the method name, and calls it through reflection. Overloads
 * share one FullName, and exceptions from the target arrive wrapped in TargetInvocationException.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Tallarel.Courier.Internals.Rpc
{
    internal class Method
    {
        public Method(Type moduleType, MethodInfo methodInfo)
        {
            ModuleType = moduleType;
            MethodInfo = methodInfo;
            FullName = $"{ModuleType.FullName}.{MethodInfo.Name}";
            ParametersTypes = MethodInfo.GetParameters().Select(p => p.ParameterType).ToArray();
        }

        public string FullName { get; private set; }

        public Type ModuleType { get; private set; }

        public Type[] ParametersTypes { get; set; }

        private MethodInfo MethodInfo { get; set; }

        public object Invoke(object instance, object[] parameters)
        {
            return MethodInfo.Invoke(instance, parameters);
        }
    }
}
