/*
 * TypeConverter that parses text such as "640x480" into an ImageSize through the
 * System.ComponentModel converter mechanism. It accepts only string input and reports conversion
 * only to ImageSize and ImageSize?. Parsing splits on the separator, requires exactly two parts
 * and parses each part as a ushort, so "640x480" gives width 640 and height 480.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestApi.Serialization.Converters
{
    public class ImageSizeConverter : TypeConverter
    {
        /// <summary>
        /// The separator is lower-case only, so "640X480" splits into one part and is rejected.
        /// </summary>
        private readonly char[] _dimensionSeparator = {'x'};
        private readonly Type _imageSizeNullableType = typeof(ImageSize?);
        private readonly Type _imageSizeType = typeof(ImageSize);

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == _imageSizeType || destinationType == _imageSizeNullableType;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var input = value as string;
            // Null, empty or non-string values throw ArgumentException.
            if (!string.IsNullOrEmpty(input))
            {
                return ConvertToNonNullableImageSize(input);
            }

            throw new ArgumentException("Unable to cast to nullable Int32");
        }

        private ImageSize ConvertToNonNullableImageSize(string input)
        {
            //width x height as string
            string[] stringDimensions = input.Split(_dimensionSeparator);
            // Exactly one separator is allowed; "640x480x3" gives three parts and fails.
            Require.IsTrue<ArgumentException<string>>(
                stringDimensions.Length == 2,
                () => new ArgumentException<string>("Invalid format"));

            // Both start at zero because && skips the second TryParse when the width fails, so
            // height would otherwise not be definitely assigned.
            ushort width = 0;
            ushort height = 0;

            // Each side must fit a ushort (0 to 65535), so "70000x480" or "ax480" fails.
            Require.IsTrue<ArgumentException<string>>(
                ushort.TryParse(stringDimensions[0], out width) &&
                ushort.TryParse(stringDimensions[1], out height),
                () => new ArgumentException<string>("Invalid format"));

            return new ImageSize(width, height);
        }
    }
}
