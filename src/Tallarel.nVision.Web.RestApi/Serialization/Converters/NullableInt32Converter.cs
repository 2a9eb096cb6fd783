/*
 * Binds an int? from URI text. Case is ignored, so "NULL" and "False" give null, while "true"
 * matches neither and is rejected.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Tallarel.nVision.Web.RestApi.Serialization.Converters
{
    /// <summary>
    /// Binds an int? from URI text: "null" and "false" give null, an integer gives its value, and
    /// anything else is rejected.
    /// </summary>
    public class NullableInt32Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // A string source is accepted, along with whatever the base TypeConverter accepts.
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string input))
            {
                return base.ConvertFrom(context, culture, value);
            }

            if (input.Equals("null", StringComparison.InvariantCultureIgnoreCase) ||
                input.Equals("false", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            // NumberStyles.Integer allows a sign and surrounding white space, so " -42 " gives
            // -42. "1.5", "" and "2147483648" (past int.MaxValue) all fail TryParse and throw.
            if (int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }

            throw new ArgumentException("Unable to cast to nullable Int32");
        }
    }
}
