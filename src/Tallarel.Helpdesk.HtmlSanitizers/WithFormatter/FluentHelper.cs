/*
 * Fluent extension methods that build a WithFormattingSanitizer's whitelist, mapping tags to
 * dictionaries of attribute names and optional value predicates; each returns an object that
 * further calls chain on.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.HtmlSanitizers.WithFormatter
{
    public static class FluentHelper
    {
        public static WithFormattingSanitizer AllowTags(this WithFormattingSanitizer sanitizer, params string[] tags)
        {
            foreach (string tag in tags)
            {
                sanitizer.AllowTag(tag);
            }
            return sanitizer;
        }

        public static IDictionary<string, Predicate<string>> AllowTag(this WithFormattingSanitizer sanitizer, string tag)
        {
            var dict = new Dictionary<string, Predicate<string>>(); 
            // Dictionary.Add throws if the tag is already registered, so each tag can be allowed
            // only once.
            sanitizer.NodeWhitelist.Add(tag, dict);
            return dict;
        }

        public static IDictionary<string, Predicate<string>> WithAttribute(this IDictionary<string, Predicate<string>> attributeRules, string attribute,
                                                                            Predicate<string> rule = null)
        {
            // A null rule keeps any value; adding the same attribute twice throws.
            attributeRules.Add(attribute, rule);
            return attributeRules;
        }
    }
}
