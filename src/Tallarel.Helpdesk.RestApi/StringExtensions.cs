namespace Tallarel.Helpdesk.RestApi
{
    /// <summary>
    /// String helpers the presenters call.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The value itself, or the fallback when the value is null or empty.
        /// </summary>
        public static string IfNullOrEmpty(this string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
