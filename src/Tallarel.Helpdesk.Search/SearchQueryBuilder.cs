/*
 * Turns a free-text search phrase into a query string made of AND, OR, wildcard and name:value
 * terms. CreateQuery maps property-selector lambdas to camel-cased field names, GetSearchArguments
 * splits the phrase into typed arguments, and BuildQuery joins them. Splitting runs in a fixed
 * order: name:value terms first, then quoted text, GUIDs and numbers, each cut from the phrase
 * before the next step, and the leftover words last. Bare words become wildcard matches and
 * everything else is matched exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace Tallarel.Helpdesk.Search
{
    public static class SearchQueryBuilder
    {
        /// <summary>
        /// A null, empty or whitespace phrase is returned unchanged. For example, with a Title
        /// selector the phrase title:vpn "disk full" 42 printer jam yields title:(*printer* AND
        /// *jam* AND "disk full" AND 42) OR title:vpn.
        /// </summary>
        public static string CreateQuery<T>(string phrase, IEnumerable<Expression<Func<T, object>>> fields = null)
        {
            if (string.IsNullOrWhiteSpace(phrase))
            {
                return phrase;
            }

            var fieldNames = GetFieldNamesFromExpressions(fields);

            var arguments = GetSearchArguments(phrase, fieldNames);

            var query = BuildQuery(arguments, fieldNames);

            return query;
        }

        /// <summary>
        /// Arguments come out as name:value terms, then exact phrases, then partial words; Distinct
        /// drops later entries with the same text and match type and keeps the first.
        /// </summary>
        internal static IEnumerable<SearchArgument> GetSearchArguments(string phrase, IEnumerable<string> fields = null)
        {
            if (string.IsNullOrWhiteSpace(phrase))
            {
                return Enumerable.Empty<SearchArgument>();
            }

            var arguments = new List<SearchArgument>();

            var searchEngineFields = GetSearchEngineeFields(phrase, fields).ToList();
            // Removing name:value terms first stops their quoted values from being picked up again
            // as quotations or words.
            searchEngineFields.ForEach(x => phrase = phrase.Replace(x, string.Empty));

            // A quoted GUID matches both the quotation and GUID patterns with identical text, and
            // Distinct collapses the pair.
            var phrases = GetQuotationsFrom(phrase)
                .Concat(GetGuids(phrase))
                .Concat(GetNumbersFrom(phrase))
                .ToList();

            phrases.ForEach(q => phrase = phrase.Replace(q, string.Empty));

            foreach (var field in searchEngineFields)
            {
                arguments.Add(new SearchArgument(field, SearchArgument.MatchType.Exact, SearchArgument.WordKind.FieldQuery));
            }

            foreach (var p in phrases)
            {
                arguments.Add(new SearchArgument(p, SearchArgument.MatchType.Exact));
            }

            foreach (var word in GetWordsFrom(phrase))
            {
                arguments.Add(new SearchArgument(word, SearchArgument.MatchType.Partial));
            }

            return arguments.Distinct();
        }

        internal static IEnumerable<SearchArgument> GetSearchArguments<T>(string phrase, IEnumerable<Expression<Func<T, object>>> fields = null)
        {
            var fieldNames = GetFieldNamesFromExpressions(fields);
            return GetSearchArguments(phrase, fieldNames);
        }

        private static List<string> GetFieldNamesFromExpressions<T>(IEnumerable<Expression<Func<T, object>>> fields)
        {
            var fieldNames = new List<string>();

            if (fields != null)
            {
                var fieldExp = fields.ToList();
                fieldExp.ForEach(f =>
                {
                    // Value-type properties are boxed to object, which wraps the member access in
                    // a Convert node that is unwrapped here; a selector that is not a plain member
                    // access throws InvalidCastException.
                    var operand = f.Body as UnaryExpression;
                    var body = operand != null ? (MemberExpression) operand.Operand : (MemberExpression) f.Body;
                    var name = body.Member.Name;
                    fieldNames.Add(ToCamelCase(name));
                });
            }

            return fieldNames;
        }


        private static IEnumerable<string> GetQuotationsFrom(string phrase)
        {
            var regex = new Regex("(\"[^\"]+\")|('[^']+')", RegexOptions.IgnoreCase);
            var matches = regex.Matches(phrase);
            foreach (Match match in matches)
            {
                yield return match.Value;
            }
        }

        private static IEnumerable<string> GetNumbersFrom(string phrase)
        {
            // Split(null) splits on whitespace; with NumberStyles.Any and the invariant culture,
            // tokens such as 42, 3.5 or 1,000 count as numbers, and the token text itself is
            // returned.
            foreach (var number in phrase.Split(null))
            {
                double result;
                if (double.TryParse(number, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out result))
                {
                    yield return number;
                }
            }
        }

        /// <summary>
        /// Matches hyphenated GUIDs with optional braces, or 32 bare hex digits, together with any
        /// surrounding double quotes, ignoring case.
        /// </summary>
        private static IEnumerable<string> GetGuids(string phrase)
        {
            var regex = new Regex(
                @"""*(({*[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}}*)|([A-F0-9]{32}))""*",
                RegexOptions.IgnoreCase);

            var matches = regex.Matches(phrase).Cast<Match>().Select(x => x.Value);

            return matches;
        }

        private static IEnumerable<string> GetSearchEngineeFields(string phrase, IEnumerable<string> fields)
        {
            fields = fields ?? Enumerable.Empty<string>();

            // The built-in underscore names are always recognised, and Union drops any caller
            // field name that repeats one of them.
            var allfields = string.Join("|", new[] {"_index", "_type", "_id", "_score", "_source"}.Union(fields));
            // Matches name:value or name:"value with spaces"; the value allows word characters,
            // hyphens and, only when quoted, spaces.
            var regex = new Regex($@"({allfields}):(""[ \w-]+""|[\w-]+)");
            var matches = regex.Matches(phrase);

            return matches.Cast<Match>().Select(x => x.Value);
        }

        private static IEnumerable<string> GetWordsFrom(string phrase)
        {
            // Runs of whitespace, commas, semicolons and hyphens separate words, so help-desk
            // becomes help and desk; empty pieces are dropped.
            return Regex.Split(phrase, @"[\s,;-]+", RegexOptions.IgnoreCase).Where(x => !string.IsNullOrWhiteSpace(x));
        }

        private static string BuildQuery(IEnumerable<SearchArgument> arguments, IEnumerable<string> fieldNames)
        {
            var phrases = arguments.Where(x => x.Kind == SearchArgument.WordKind.Phrase);
            // Partial words are wrapped as *word* and listed before exact phrases, and all of them
            // are ANDed together.
            var query = string.Join(" AND ", phrases.Where(x => x.Type == SearchArgument.MatchType.Partial).Select(x => $"*{x}*")
                .Concat(phrases.Where(x => x.Type == SearchArgument.MatchType.Exact).Select(x => x.Text)));

            // When field names are given, the whole AND group is repeated for each field and the
            // copies are ORed, for example title:(q) OR body:(q).
            if (fieldNames != null && fieldNames.Any() && !string.IsNullOrWhiteSpace(query))
            {
                query = string.Join(" OR ", fieldNames.Select(f => $"{f}:({query})"));
            }

            // Name:value terms are ORed alongside the phrase group. Empty parts are dropped, so a
            // phrase made only of name:value terms yields just those terms.
            query = string.Join(" OR ", new[] {query}.Union(arguments.Where(x => x.Kind == SearchArgument.WordKind.FieldQuery).Select(x => x.Text)).Where(x => !string.IsNullOrWhiteSpace(x)));

            return query;
        }

        private static string ToCamelCase(string text)
        {
            return text.Substring(0, 1).ToLower() + text.Substring(1);
        }

        internal class SearchArgument : IEquatable<SearchArgument>, IEqualityComparer<SearchArgument>
        {
            public enum MatchType
            {
                Partial,
                Exact
            }

            public enum WordKind
            {
                FieldQuery,
                Phrase
            }

            public SearchArgument(string text, MatchType type, WordKind kind = WordKind.Phrase)
            {
                Text = text;
                Type = type;
                Kind = kind;
            }

            public string Text { get; private set; }

            public MatchType Type { get; private set; }

            public WordKind Kind { get; private set; }

            /// <summary>
            /// Equality and hashing use Text and Type but not Kind, so Distinct treats a field
            /// query and a phrase with the same text and type as duplicates.
            /// </summary>
            public bool Equals(SearchArgument other)
            {
                return other != null && Text.Equals(other.Text) && Type.Equals(other.Type);
            }

            public bool Equals(SearchArgument left, SearchArgument right)
            {
                return left != null && left.Equals(right);
            }

            public override int GetHashCode()
            {
                return Text.GetHashCode() ^ Type.GetHashCode();
            }

            public int GetHashCode(SearchArgument obj)
            {
                return obj.GetHashCode();
            }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
