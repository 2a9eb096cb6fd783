/*
 * Extension methods that fill a sanitizer's whitelist and tag lists; AllowTag returns the new
 * attribute-rule map for its tag, so WithAttribute calls chain onto it.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer.Config
{
	public static class FluentHelper
	{
		public static IDictionary<string, Predicate<string>> AllowTag(this WithFormattingSanitizer sanitizer, string tag)
		{
			var attributeRules = new Dictionary<string,Predicate<string>>();
			// Dictionary.Add throws ArgumentException when the tag is already whitelisted, so each
			// tag may be allowed only once.
			sanitizer.NodeWhitelist.Add(tag, attributeRules);
			return attributeRules;
		}

		public static WithFormattingSanitizer AllowTags(this WithFormattingSanitizer sanitizer, params string[] tags)
		{
			foreach (var tag in tags)
				AllowTag(sanitizer, tag);

			return sanitizer;
		}

		public static IDictionary<string, Predicate<string>> WithAttribute(this IDictionary<string, Predicate<string>> attributeRules, string attribute, Predicate<string> rule = null)
		{
			// A null rule keeps the attribute whatever its value; naming the same attribute twice
			// throws.
			attributeRules.Add(attribute, rule);
			return attributeRules;
		}

		public static WithFormattingSanitizer BeginTableTags(this WithFormattingSanitizer sanitizer, params string[] tags)
		{
			sanitizer.BeginTableTagList.AddRange(tags);
			return sanitizer;
		}
		
		public static WithFormattingSanitizer EmptyLineTags(this WithFormattingSanitizer sanitizer, params string[] tags)
		{
			sanitizer.EmptyLineTagList.AddRange(tags);
			return sanitizer;
		}
		
	}
}
