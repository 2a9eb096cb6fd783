/*
 * Provides two extension helpers: one runs a function only on a non-empty collection, and one
 * appends JSON converters to existing serializer settings, returning them for chaining.
 */
using System;
using System.Collections;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Reports
{
    public static class Extensions
    {
        public static TResult IfNotNull<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator,
            TResult @default = default)
            where TInput : IEnumerable
        {
            // A null input, or an enumerator with no first element, returns @default without
            // calling evaluator; for example, an empty array gives @default.
            return o != null && o.GetEnumerator().MoveNext()
                ? evaluator(o)
                : @default;
        }

        public static JsonSerializerSettings WithConverter(this JsonSerializerSettings settings,
            params JsonConverter[] converters)
        {
            foreach (var converter in converters)
            {
                settings.Converters.Add(converter);
            }
            return settings;
        }
    }
}
