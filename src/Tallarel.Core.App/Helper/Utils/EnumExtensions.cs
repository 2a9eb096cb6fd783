/*
 * Converts between strings and enum values using EnumMemberAttribute. Parsing first compares the
 * string with the attribute values, ignoring case, and then falls back to Enum.TryParse.
 * Formatting returns the attribute value, or the plain name when there is none.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;


namespace Tallarel.Core.App.Helper.Utils
{
    public static class EnumExtensions
    {
        public static bool TryParseFromEnumMember<T>(this string value, out T result)
            where T : struct
        {
            // result is reset to default first, so it holds the default value on every false
            // return.
            result = default(T);

            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            foreach (var field in typeof (T).GetFields())
            {
                var attribute = (EnumMemberAttribute) Attribute.GetCustomAttribute(field, typeof (EnumMemberAttribute));

                // Fields are checked in declaration order. The first field whose attribute value
                // matches, ignoring case, wins, and fields without the attribute are skipped.
                if (attribute != null && attribute.Value.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    result = (T) field.GetValue(null);
                    return true;
                }
            }

            
            // This fallback matches member names case-insensitively. As Enum.TryParse does, it
            // also accepts numeric strings such as "5" and comma-separated names.
            if (Enum.TryParse(value, true, out T parsedResult))
            {
                result = parsedResult;
                return true;
            }
            

            return false;
        }

        public static string ToEnumMemberString<T>(this T enumValue)
            where T : struct, Enum
        {
            var enumString = enumValue.ToString();
            // For combined flag values or undefined numbers, ToString gives text such as "A, B" or
            // "5". No member has that name, so the plain string is returned.
            var memberInfo = typeof(T).GetMember(enumString).FirstOrDefault();

            if (memberInfo == null)
            {
                return enumString;
            }
            
            var attrValue = ((EnumMemberAttribute)Attribute.GetCustomAttribute(memberInfo, typeof(EnumMemberAttribute)))?.Value;
                
            // A member without EnumMemberAttribute falls back to its name.
            return attrValue ?? enumString;
        }
    }
}
