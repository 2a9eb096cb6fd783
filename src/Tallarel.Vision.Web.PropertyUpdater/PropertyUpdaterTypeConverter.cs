/*
 * Turns raw input into PropertyUpdater<T> instances that are always marked for update, with
 * special parsing for enums, Guid, int and int?. The constructor records the closed generic type
 * and its type argument. ConvertFrom then picks a parsing branch from that argument and builds the
 * struct by reflection through its (bool, value) constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Tallarel.Vision.Web.PropertyUpdater.Exceptions;

namespace Tallarel.Vision.Web.PropertyUpdater
{
    public class PropertyUpdaterTypeConverter : TypeConverter
    {
        private readonly Type _genericType;
        private readonly Type _innerType;

        /// <summary>
        /// Accepts only a closed PropertyUpdater&lt;T&gt;; for example, PropertyUpdater&lt;int&gt;
        /// stores int as the inner type.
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
            // For Guid, int and int? inner types every source type is accepted, so bad input
            // surfaces later in ConvertFrom as a parse or cast exception.
            return sourceType == _innerType
                || _innerType.IsAssignableFrom( sourceType )
                || (sourceType == typeof(string) && _innerType == typeof(int))
                || (_innerType.IsEnum && (sourceType == typeof( string ) || sourceType == typeof( int ) || sourceType == typeof( long )))
                || _innerType == typeof( Guid )
                || _innerType == typeof( int? )
                || _innerType == typeof( int );
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if( value == null )
            {
                // Null input becomes an update to null, not a Keep.
                return Activator.CreateInstance( _genericType, new object[] { true, null } );
            }
            else if( _innerType.IsEnum )
            {
                // Case-insensitive parse by name or numeric text, so "red", "RED" or "2" all work.
                var enumValue = Enum.Parse( _innerType, value.ToString(), true );
                return Activator.CreateInstance( _genericType, new object[] { true, enumValue } );
            }
            else if( _innerType == typeof( Guid ) )
            {
                // Non-string input throws InvalidCastException here.
                return Activator.CreateInstance( _genericType, new object[] { true, new Guid( (string)value ) } );
            }
            else if( _innerType == typeof( int ) )
            {
                return Activator.CreateInstance( _genericType, new object[] { true, int.Parse( value.ToString() ) } );
            }
            else if( _innerType == typeof( int? ) )
            {
                int intValue;
                // Text that isn't an integer clears the value instead of failing, so "abc" yields
                // an update to null.
                if( int.TryParse( value.ToString(), out intValue ) )
                {
                    return Activator.CreateInstance( _genericType, new object[] { true, intValue } );
                }
                else
                {
                    return Activator.CreateInstance( _genericType, new object[] { true, null } );
                }
            }

            // Other values pass through unchanged, and reflection binds them to the constructor
            // only if they fit TProperty.
            return Activator.CreateInstance( _genericType, new object[] { true, value } );
        }
    }
}
