/*
 * Atomic exchange and compare-exchange for enum-typed fields. For each enum type T, a generic
 * static class builds a DynamicMethod once and caches it as a typed delegate. The method's IL
 * loads its arguments and calls the Interlocked overload for T's underlying integral type. An enum
 * and its underlying type share one representation, so the IL can pass a ref T where a ref to that
 * integer is expected.
 */
using System;
using System.Reflection.Emit;
using System.Threading;

namespace Tallarel.Courier.Extensions
{
    internal static class InterlockedEx
    {
        internal static T CompareExchangeEnum<T>(ref T location, T value, T comparand)
        {
            return CompareExchangeEnumImpl<T>.Impl(ref location, value, comparand);
        }

        internal static T ExchangeEnum<T>(ref T location, T value)
        {
            return ExchangeEnumImpl<T>.Impl(ref location, value);
        }
    }

    internal static class CompareExchangeEnumImpl<T>
    {
        internal delegate T dImpl(ref T location, T value, T comparand);

        private static dImpl CreateCompareExchangeImpl()
        {
            // For an enum declared as int this is Int32, which selects CompareExchange(ref int,
            // int, int).
            var valueType = Enum.GetUnderlyingType(typeof(T));

            var dm = new DynamicMethod(string.Empty,
                typeof(T),
                new[] { typeof(T).MakeByRefType(), typeof(T), typeof(T) });

            var il = dm.GetILGenerator();

            // Arguments are pushed in Interlocked's own order: location, new value, comparand. The
            // call returns the value that was at location before the call.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_2);
            // If no Interlocked overload matches the underlying type, GetMethod returns null and
            // building the method fails.
            il.Emit(OpCodes.Call, typeof(Interlocked).GetMethod("CompareExchange",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,
                Type.DefaultBinder,
                new[] { valueType.MakeByRefType(), valueType, valueType },
                null));
            il.Emit(OpCodes.Ret);

            return (dImpl)dm.CreateDelegate(typeof(dImpl));
        }

        /// <summary>
        /// This is initialized once per closed generic type on first use. A non-enum T makes
        /// GetUnderlyingType throw there, which surfaces as a TypeInitializationException.
        /// </summary>
        internal static readonly dImpl Impl = CreateCompareExchangeImpl();
    }


    internal static class ExchangeEnumImpl<T>
    {
        internal delegate T dImpl(ref T location, T value);

        private static dImpl CreateExchangeImpl()
        {
            var valueType = Enum.GetUnderlyingType(typeof(T));

            var dm = new DynamicMethod(string.Empty,
                typeof(T),
                new[] { typeof(T).MakeByRefType(), typeof(T) });

            var il = dm.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(Interlocked).GetMethod("Exchange",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,
                Type.DefaultBinder,
                new[] { valueType.MakeByRefType(), valueType },
                null));
            il.Emit(OpCodes.Ret);

            return (dImpl)dm.CreateDelegate(typeof(dImpl));
        }

        internal static readonly dImpl Impl = CreateExchangeImpl();
    }
}
