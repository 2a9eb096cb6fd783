/*
 * Lets Nancy model binding fill int? values: "null" and "false", in any case, bind as null,
 * integer text is parsed, and anything else throws an ArgumentException.
 */
using System;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Serialization.Nancy.Converters {
    public class NullableInt32Converter : ITypeConverter {
        public bool CanConvertTo(Type destinationType, BindingContext context) {
            // Only int? is claimed, never plain int or other nullables.
            return destinationType.IsGenericType && destinationType == typeof (Nullable<int>);
        }

        public object Convert(string input, Type destinationType, BindingContext context) {
            if (input.Equals("null", StringComparison.InvariantCultureIgnoreCase) ||
                input.Equals("false", StringComparison.InvariantCultureIgnoreCase)) {
                return null;
            }

            int result;
            // int.TryParse accepts surrounding whitespace and a sign, e.g. " -7 " gives -7, while
            // "12.5" fails and reaches the throw.
            if (int.TryParse(input, out result)) {
                return result;
            }

            throw new ArgumentException("Unable to cast to nullable Int32");
        }
    }
}
