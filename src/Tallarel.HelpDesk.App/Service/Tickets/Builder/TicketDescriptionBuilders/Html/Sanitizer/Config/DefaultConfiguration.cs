/*
 * Sets the default whitelist of tags and attributes that the sanitizer keeps. Tags not listed
 * here, html, head and comment nodes among them, take the sanitizer's removal path. Listed tags
 * lose every attribute not named for them.
 */
using System;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer.Config
{
	public class DefaultConfiguration : IWithFormattingSanitizerConfiguration
	{
		public void Configure(WithFormattingSanitizer sanitizer)
		{
			FluentHelper.AllowTags(sanitizer, "br", "u", "div", "dd" ,"dl", "dt","body");
			FluentHelper.AllowTags(sanitizer, "ul", "ol", "li");
			FluentHelper.AllowTags(sanitizer, "b", "strong", "i", "em", "mark", "small", "del", "ins", "sub", "sup");
			FluentHelper.AllowTags(sanitizer, "h1", "h2", "h3", "h4");
			FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "font"), "size");
			FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "p"), "style");
			// Links keep href only when it starts with "http" or "mailto:", and target only when
			// it is empty or "_blank"; title may hold any value.
			FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "a"), "href", x => x.StartsWith("http") || x.StartsWith("mailto:")), "title"), "target",x => string.IsNullOrEmpty(x) || x == "_blank");
			FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "span"), "id"), "class");
			FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "img"), "src"), "width"), "height"), "style");
			FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "table"), "align"), "style"), "width");
			FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.WithAttribute(FluentHelper.AllowTag(sanitizer, "td"), "colspan"), "rowspan"), "style"), "align"), "valign"), "height"), "width");
			FluentHelper.AllowTags(sanitizer, "tr", "thead", "tbody");
			FluentHelper.AllowTags(sanitizer, "center", "pre");
			FluentHelper.AllowTags(sanitizer, "o:p");
			FluentHelper.AllowTags(sanitizer, "code", "tt");

			// Inside a table the sanitizer stops collapsing empty lines. br, p, o:p and span count
			// as empty lines when they hold nothing but whitespace.
			FluentHelper.BeginTableTags(sanitizer, "table");
			FluentHelper.EmptyLineTags(sanitizer, "br", "p", "o:p", "span");
		}
	}
}
