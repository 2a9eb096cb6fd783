/*
 * Turns raw input such as strings into PropertyUpdater<T> instances for TypeDescriptor-based
 * conversion. The constructor records the closed updater type and its type argument, and
 * ConvertFrom branches on that argument, building every result through the (bool, value)
 * constructor with the update flag set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Tallarel.Helpdesk.PropertyUpdater.Exceptions;

namespace Tallarel.Helpdesk.PropertyUpdater
{
    public class PropertyUpdaterTypeConverter : TypeConverter
    {
        private readonly Type _genericType;
        private readonly Type _innerType;

        /// <summary>
        /// For PropertyUpdater&lt;int&gt; the inner type becomes int, and any other type throws.
        /// </summary>
        public PropertyUpdaterTypeConverter(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(PropertyUpdater<>))
            {
                _genericType = type;
                _innerType = type.GetGenericArguments()[0];
            }
            else
            {
                throw new PropertyUpdaterMustBeOfGenericType();
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // For Guid, int and int? inner types any source type is accepted, and ConvertFrom does
            // the parsing.
            return sourceType == _innerType
                || _innerType.IsAssignableFrom(sourceType)
                || (sourceType == typeof(string) && _innerType == typeof(int))
                || (_innerType.IsEnum && (sourceType == typeof(string) || sourceType == typeof(int)))
                || _innerType == typeof(Guid)
                || _innerType == typeof(int?)
                || _innerType == typeof(int);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                // Null becomes an update to null rather than a Keep, since the flag is passed as
                // true.
                return Activator.CreateInstance(_genericType, new object[] { true, null });
            }

            if (_innerType.IsEnum)
            {
                // Case is ignored, and an int source goes through ToString, so 2 gives the enum
                // value 2.
                var enumValue = Enum.Parse(_innerType, value.ToString(), true);
                return Activator.CreateInstance(_genericType, true, enumValue);
            }

            if (_innerType == typeof(Guid))
            {
                return Activator.CreateInstance(_genericType, true, new Guid((string)value));
            }

            if (_innerType == typeof(int))
            {
                return Activator.CreateInstance(_genericType, true, int.Parse(value.ToString()));
            }

            if (_innerType == typeof(int?))
            {
                int result;
                // Text that does not parse, such as "abc", gives an update to null, while the
                // plain int branch above throws.
                return int.TryParse(value.ToString(), out result)
                    ? Activator.CreateInstance(_genericType, true, result)
                    : Activator.CreateInstance(_genericType, true, default(int?));
            }

            // The source object is passed unchanged, so it must already fit the constructor's
            // value parameter.
            return Activator.CreateInstance(_genericType, true, value);
        }
    }
}
