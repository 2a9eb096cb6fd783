using System;

namespace Tallarel.SecurityDashboard.Shared.Extensions
{
    /// <summary>
    /// Enum extender. Adds features to standard Enum types.
    /// </summary>
    /// <remarks>
    /// In case of returning any error, this method returns TEnum default object.
    /// </remarks>
    public static class EnumExtensions
    {
        /// <summary>
        /// Parses string and return enum equivalent of a given string.
        /// </summary>
        /// <typeparam name="TEnum">Should be kind of enum.</typeparam>
        /// <param name="v">Input string equal to Enum names.</param>
        /// <returns>Reference to Enum object.</returns>
        public static TEnum ParseEnum<TEnum>(this string v) where TEnum : struct
        {
            // Null or empty text skips parsing and yields the zero value of TEnum, which is the
            // first member for enums numbered from zero.
            if (string.IsNullOrEmpty(v))
            {
                return default(TEnum);
            }
            TEnum result;
            // Names match ignoring case. Numeric text also parses, so "42" yields 42 even if no
            // member has that value. A struct that is not an enum throws here rather than
            // returning false.
            if (!System.Enum.TryParse(v, true /*ignore case*/, out result))
            {
                return default(TEnum);
            }
            return result;
        }
    }
}
