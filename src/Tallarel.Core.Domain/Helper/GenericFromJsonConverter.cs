/*
 * A TypeConverter that turns JSON strings into T with Json.NET, for code that converts through
 * TypeDescriptor. Only string input is handled. Other sources fall to the base TypeConverter, and
 * CanConvertTo is always false, so nothing converts back to text.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Tallarel.Core.Domain.Helper {
    public class GenericFromJsonConverter<T> : TypeConverter {
        private readonly Type _destinationType;

        public GenericFromJsonConverter() {
            _destinationType = typeof(T);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => false;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // The culture argument is not used; Json.NET parses the text with its default
            // settings.
            if (value is string) {
                return JsonConvert.DeserializeObject(
                    value.ToString(),
                    _destinationType
                );
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
