/*
 * Turns text such as "640x480" into an ImageSize during Nancy model binding, for both ImageSize
 * and nullable ImageSize targets. Empty input yields null only for the nullable target. Otherwise
 * the text is split on 'x' and both halves are parsed as 16-bit unsigned numbers, with any failure
 * reported through Require.IsTrue as "Invalid format".
 */
using System;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.DomainCore.File;
using Nancy.ModelBinding;
using Tallarel.Conditionals;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.Helpdesk.RestApi.Serialization.Nancy.Converters
{
    public class ImageSizeConverter : ITypeConverter
    {
        private readonly Type _imageSizeType = typeof (ImageSize);
        private readonly Type _imageSizeNullableType = typeof (ImageSize?);

        private readonly char[] _dimensionSeparator = new[] {'x'};

        public bool CanConvertTo(Type destinationType, BindingContext context)
        {
            return destinationType == _imageSizeType || destinationType == _imageSizeNullableType;
        }

        public object Convert(string input, Type destinationType, BindingContext context)
        {
            if (string.IsNullOrEmpty(input) && destinationType == _imageSizeNullableType)
            {
                return null;
            }
            // Empty input can only reach this check for a non-nullable target, so it fails here.
            Require.IsTrue<ArgumentException<String>>(!String.IsNullOrEmpty(input) || destinationType == _imageSizeNullableType, () => new ArgumentException<string>("Invalid format"));
            var imageSize = ConvertToNonNullableImageSize(input);
            return imageSize;
        }

        private ImageSize ConvertToNonNullableImageSize(string input)
        {
            // Only lowercase 'x' separates, so "640X480" gives one part and fails the count check.
            var parts = input.Split(_dimensionSeparator);
            Require.IsTrue<ArgumentException<String>>(parts.Length == 2, () => new ArgumentException<string>("Invalid format"));
            ushort width = 0, height = 0;
         // Values above 65535 or negative fail, e.g. "70000x10".
         Require.IsTrue<ArgumentException<String>>(UInt16.TryParse(parts[0], out width) && UInt16.TryParse(parts[1], out height), () => new ArgumentException<string>("Invalid format"));
            return new ImageSize(width, height);
        }
    }
}
