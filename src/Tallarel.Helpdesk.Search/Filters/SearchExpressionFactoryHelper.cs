/*
 * Static text helpers for building ticket search expressions. They detect symbol or punctuation
 * characters, strip surrounding double quotes, turn a wildcard term into an escaped LIKE pattern,
 * and split a query into tokens while keeping quoted phrases whole. The methods are independent
 * and share no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Tallarel.Helpdesk.Search.Filters
{
    internal static class SearchExpressionFactoryHelper
    {
        public static bool ContainsSpecialCharacters(string input)
        {
            return input.ToCharArray().Any(x => char.IsSymbol(x) || char.IsPunctuation(x));
        }

        public static string DeleteQuotationMarks(string input)
        {
            // Quotes are stripped only when the string both starts and ends with one. Trim removes
            // every quote at either end, so a lone quote character becomes an empty string.
            return input.StartsWith("\"") && input.EndsWith("\"") ? input.Trim('"') : input;
        }

        public static string GetLikeQueryString(string input)
        {
            // Backslashes are escaped first so the escapes added for literal % and _ are not
            // doubled. After that, * maps to % and ? maps to _. For example, "a_b*" becomes
            // "%a\_b%%".
            return "%" + input.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_").Replace("*", "%").Replace("?", "_") + "%";
        }

        public static string[] GetTokens(string input) {
            var token = new StringBuilder();
            var tokens = new List<string>();

            var i = 0;
            while (i < input.Length)
            {
                var symbol = input[i];
                if (char.IsWhiteSpace(symbol) || char.IsSeparator(symbol))
                {
                    if (token.Length > 0)
                    {
                        tokens.Add(token.ToString());

                        token.Clear();
                    }

                    i++;

                    continue;
                }

                // A quote that starts a token opens a phrase only if a later quote is followed by
                // whitespace, a separator or the end of input. The token keeps its quotes, so say
                // "hi there" now gives say, "hi there", now. Otherwise the quote is an ordinary
                // character.
                if (token.Length == 0 && symbol == '"')
                {
                    var index = input.IndexOf('"', i + 1);
                    if (index >= 0 && (index == input.Length - 1 || char.IsWhiteSpace(input[index + 1]) || char.IsSeparator(input[index + 1])))
                    {
                        tokens.Add(input.Substring(i, index - i + 1));

                        i = index + 1;

                        continue;
                    }
                }

                token.Append(symbol);

                i++;
            }

            if (token.Length > 0)
            {
                tokens.Add(token.ToString());
            }

            return tokens.ToArray();
        }
    }
}
