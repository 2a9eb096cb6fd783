/*
 * Lets Nancy model binding fill any type implementing a closed IOrdering<> by reading the request
 * string as JSON with the injected Json.NET serializer.
 */
using System;
using System.IO;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Nancy.ModelBinding;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Serialization.Nancy.Converters
{
    public class OrderingConverter : ITypeConverter
    {
        private readonly JsonSerializer _serializer;

        /// <summary>
        /// Open generic definition that each interface of the destination is compared against, so
        /// IOrdering&lt;A&gt; and IOrdering&lt;B&gt; both match.
        /// </summary>
        private readonly Type _specificationGenericType = typeof(IOrdering<>);

        public OrderingConverter(JsonSerializer serializer)
        {
            _serializer = serializer;
        }

        public bool CanConvertTo(Type destinationType, BindingContext context)
        {
            return IsOrdering(destinationType);
        }

        public object Convert(string input, Type destinationType, BindingContext context)
        {
            object output;
            using (var reader = new StringReader(input))
            {
                // The whole input must be JSON for destinationType; malformed text makes the
                // serializer throw.
                output = _serializer.Deserialize(reader, destinationType);
            }

            return output;
        }

        private bool IsOrdering(Type destinationType)
        {
            var implementsIOrdering =
                destinationType.FindInterfaces((t, crit) => t.IsGenericType && t.GetGenericTypeDefinition() == _specificationGenericType, null)
                    .Any();

            return implementsIOrdering;
        }
    }
}
