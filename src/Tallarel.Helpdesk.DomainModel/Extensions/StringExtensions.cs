using System.Collections.Generic;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DomainModel.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Converts a string representation of a list of strings into an actual list of strings.
        /// </summary>
        /// <param name="textValue">The string representation of the list of strings.</param>
        /// <returns>A list of strings, or null if the input string is null or empty.</returns>
        public static List<string> ToListOfString(this string textValue)
        {
            // Null or "" returns null, not an empty list. Invalid JSON makes Newtonsoft throw. The
            // text "[]" gives an empty list.
            return string.IsNullOrEmpty(textValue) ? null : JsonConvert.DeserializeObject<List<string>>(textValue);
        }

        /// <summary>
        /// Serializes a list of strings into a JSON string.
        /// </summary>
        /// <param name="listOfString">The list of strings to serialize.</param>
        /// <returns>A JSON string representation of the list of strings, or null if the input list is null.</returns>
        public static string SerializeToString(this List<string> listOfString)
        {
            // A null list gives null and an empty list gives "[]", so the two round-trip
            // differently.
            return listOfString == null ? null : JsonConvert.SerializeObject(listOfString);
        }
    }
}
