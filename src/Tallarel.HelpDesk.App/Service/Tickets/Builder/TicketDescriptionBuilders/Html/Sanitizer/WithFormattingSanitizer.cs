/*
 * Cleans HTML against a whitelist. It parses the text and walks the tree depth first. Along the
 * way it drops or hands off elements that are not whitelisted, strips disallowed attributes,
 * collapses runs of empty-line elements outside tables and deletes whitespace text that holds a
 * line break. It then runs an optional final action and writes the document back out. The lists
 * start from the default configuration and are public, so callers can extend them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer.Config;
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer
{
	public class WithFormattingSanitizer : IWithFormattingSanitizer
	{
		private Action<HtmlNode> _removeAction;
		private Action<HtmlDocument> _finalAction;
		
		public readonly IDictionary<string,  IDictionary<string, Predicate<string>>> NodeWhitelist = new Dictionary<string, IDictionary<string, Predicate<string>>>();
		public readonly List<string> BeginTableTagList= new List<string>();
		public readonly List<string> EmptyLineTagList = new List<string>();
		
		public WithFormattingSanitizer()
		{
			new DefaultConfiguration().Configure(this);
		}
		
		/// <summary>
		/// Each setter replaces the one stored action; when set, the remove action receives each
		/// element that is not whitelisted instead of that element being deleted.
		/// </summary>
		public void AddRemoveAction(Action<HtmlNode> removeAction)
		{
			_removeAction = removeAction;
		}

		public void AddFinalAction(Action<HtmlDocument> finalAction)
		{
			_finalAction = finalAction;
		}

		public string Sanitize(string html)
		{
			if (string.IsNullOrEmpty(html))
				return html;
			
			var htmlDocument = new HtmlDocument();
			htmlDocument.LoadHtml(html);
			var afterEmptyLine = false;
			
			Sanitize(htmlDocument.DocumentNode, false, ref afterEmptyLine);

			_finalAction?.Invoke(htmlDocument);
			
			var stringBuilder = new System.Text.StringBuilder();
			using (var stringWriter = new StringWriter(stringBuilder))
			{
				htmlDocument.Save(stringWriter);
				stringWriter.Flush();
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// afterEmptyLine is shared by reference among siblings. For "&lt;br&gt;\n&lt;br&gt;", the
		/// first br sets it, the newline text is deleted and the second br is removed as a repeat.
		/// </summary>
		private void Sanitize(HtmlNode htmlNode, bool insideTable, ref bool afterEmptyLine)
		{
			var htmlTextNode = htmlNode as HtmlTextNode;
			if (htmlTextNode != null)
			{
				// Whitespace-only text without a line break neither ends a run nor is removed.
				if (afterEmptyLine && !IsEmptyText(htmlTextNode))
				{
					afterEmptyLine = false;
					return;
				}
				
				if (IsNewLine(htmlTextNode))
					htmlNode.Remove();

				return;
			}
			
			if (!insideTable)
			{
				// insideTable is a value parameter, so table mode covers only this element's
				// descendants and not its later siblings.
				if (BeginTableTagList.Contains(htmlNode.Name))
				{
					insideTable = true;
					afterEmptyLine = false;
				}
				else if (IsEmptyLine(htmlNode))
				{
					if (!afterEmptyLine)
						afterEmptyLine = true;
					else
					{
						htmlNode.Remove();
						return;	
					}
				}
				else
				{
					afterEmptyLine = false;
				}
			}
			else
			{
				afterEmptyLine = false;
			}

			// Children of a removed element are not visited; the remove action decides what
			// becomes of them.
			if (!htmlNode.Name.Equals("#document") && !NodeWhitelist.ContainsKey(htmlNode.Name))
			{
				if (_removeAction != null)
					_removeAction.Invoke(htmlNode);
				else
					htmlNode.Remove();
				return;
			}

			Sanitize(htmlNode.Attributes);

			// Each element's children start a fresh run, so an empty line in one p never merges
			// with one in another.
			var afterEmptyLine2 = false;
			
			foreach (var childNode in htmlNode.ChildNodes.ToArray())
			{
				Sanitize(childNode, insideTable, ref afterEmptyLine2);
			}
		}
		
		private void Sanitize(HtmlAttributeCollection htmlAttributeCollection)
		{
			if (!htmlAttributeCollection.Any()) //ignore remove in this case 
				return;

			// The owner is always whitelisted here because the caller returns earlier for other
			// elements. For <a href="javascript:x" title="t">, href is removed and title is kept.
			var ownerNode = htmlAttributeCollection.First().OwnerNode;
			var nodeRules = NodeWhitelist[ownerNode.Name];
			foreach (var htmlAttribute in htmlAttributeCollection.Where(currentAttribute => !nodeRules.ContainsKey(currentAttribute.Name) || nodeRules[currentAttribute.Name]!=null && !nodeRules[currentAttribute.Name].Invoke(currentAttribute.Value)).ToArray())
			{	 
				htmlAttribute.Remove();
			}
		}

		private bool IsEmptyLine(HtmlNode htmlNode)
		{
			if (EmptyLineTagList.Contains(htmlNode.Name))
			{
				// Empty counts only when all children are text made of whitespace or "&nbsp;", or
				// when there is a single child that is itself an empty line.
				if (htmlNode.ChildNodes.All(c => c.Name == "#text"))
				{
					if (string.IsNullOrWhiteSpace(htmlNode.InnerText))
						return true;
					
					if (string.IsNullOrWhiteSpace(htmlNode.InnerText.Replace("&nbsp;", "")))
						return true;
				}
				else if (htmlNode.ChildNodes.Count == 1 && IsEmptyLine(htmlNode.ChildNodes[0]))
				{
					return true;
				}
			}
			
			return false;
		}

		private bool IsEmptyText(HtmlTextNode htmlNode)
		{
			return string.IsNullOrWhiteSpace(htmlNode.InnerText) 
			       || string.IsNullOrWhiteSpace(htmlNode.InnerText.Replace("&nbsp;", "").Replace("\n", "").Replace("\r", ""));
		}

		private bool IsNewLine(HtmlTextNode htmlNode)
		{
			return (htmlNode.InnerText.Contains("\n") || htmlNode.InnerText.Contains("\r")) && IsEmptyText(htmlNode);
		}
	}
}
