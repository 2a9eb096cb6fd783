/*
 * Lets Nancy model binding fill any type that implements a constructed ISpecification<>, by
 * reading the raw input string as JSON with the injected Newtonsoft serializer.
 */
using System;
using System.IO;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Serialization.Nancy.Converters {
    public class SpecificationConverter : ITypeConverter {
        private readonly JsonSerializer _serializer;
        private readonly Type _specificationGenericType = typeof(ISpecification<>);

        public SpecificationConverter(JsonSerializer serializer) {
            _serializer = serializer;
        }

        /// <summary>
        /// CanConvertTo decides whether Convert is called at all, so only specification types are
        /// handed to JSON.
        /// </summary>
        public bool CanConvertTo(Type destinationType, BindingContext context) {
            return IsSpecification(destinationType);
        }

        public object Convert(string input, Type destinationType, BindingContext context) {
            object specification;
            using (var reader = new StringReader(input)) {
                // The string is parsed as JSON into the concrete destination type; the reader is
                // disposed after.
                specification = _serializer.Deserialize(reader, destinationType);
            }
            return specification;
        }

        private bool IsSpecification(Type destinationType) {
            // Accepts a type when any interface it implements is built from ISpecification<>, e.g.
            // a class implementing ISpecification<File>.
            bool isSpecification = destinationType
                .FindInterfaces((t, crit) => t.IsGenericType && t.GetGenericTypeDefinition() == _specificationGenericType, null)
                .Any();
            return isSpecification;
        }
    }
}
