/*
 * Splits a query key into property path segments when it uses dot or bracket notation; a key with
 * neither is reported as not deep and carries no parts.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.nVision.Web.RestApiHost.Extensions
{
    public static class QueryParamExtensions
    {
        /// <summary>
        /// Captures the word inside one bracket pair, such as "from" in "[from]".
        /// </summary>
        private static readonly Regex _regexSplit = new Regex(@"\[(\w+)\]", RegexOptions.Compiled);

        public static (bool isDeepPath, IEnumerable<string> pathParts) SplitQueryParamPath(this string queryParam)
        {
            if (queryParam.Contains(".") || queryParam.Contains("["))
            {
                // Example: "filter.range[from]" splits on dots into "filter" and "range[from]";
                // the second becomes "range.from" and splits again, giving filter, range, from.
                var strings = queryParam
                    .Split('.')
                    .SelectMany(pathPart => _regexSplit.Replace(pathPart, ".$1").Split('.'));
                return (true, strings);
            }

            return (false, null);
        }
    }
}
