/*
 * Lets Nancy model binding turn a request string into any IEntity type by handing it to a per-type
 * primitive converter obtained from the injected resolver.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.RestApi.Serialization.ToEntityConverters;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Serialization.Nancy.Converters
{
    public class EntityConverter : ITypeConverter
    {
        public delegate object TypeResolver(Type type);

        private readonly TypeResolver _resolveType;

        public EntityConverter(TypeResolver resolveType)
        {
            _resolveType = resolveType;
        }

        public bool CanConvertTo(Type destinationType, BindingContext context)
        {
            var isEntity = typeof(IEntity).IsAssignableFrom(destinationType);
            return isEntity;
        }

        public object Convert(string input, Type destinationType, BindingContext context)
        {
            // For a destination type X, this closes IEntityFromPrimitiveConverter<> to
            // IEntityFromPrimitiveConverter<X>, resolves it, and calls it through the non-generic
            // interface. Each entity type therefore needs its own resolvable converter.
            var converterType = typeof(IEntityFromPrimitiveConverter<>)
                .MakeGenericType(destinationType);

            var converter = (IEntityFromPrimitiveConverter)_resolveType(converterType);
            var output = converter.ConverToObject(input);

            return output;
        }


    }
}
