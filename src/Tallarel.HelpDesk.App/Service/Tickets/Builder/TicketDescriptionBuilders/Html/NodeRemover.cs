/*
 * Removes HTML nodes and, for each img inside what it removes, deletes matching inline attachments
 * from the list given to the constructor, changing that list in place.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Utils.Email;
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html
{
	public class NodeRemover : INodeRemover
	{
		private readonly IList<MailAttachment> _attachments;
		
		public NodeRemover(IList<MailAttachment> attachments)
		{
			_attachments = attachments;
		}
		
		public void RemoveNode(HtmlNode node)
		{
			if (node == null)
				return;

			RemoveAllLinkedAttachments(node);
			node.Remove();
		}

		public void RemoveNodeAndBelow(HtmlNode node)
		{
			if (node == null)
				return;

			RemoveAfter(node);
			RemoveAllLinkedAttachments(node);
			node.Remove();
		}

		/// <summary>
		/// Climbs from node to the root, removing later siblings at each level from the last one
		/// back, so node ends up last in the document. For a node in a div in body, this strips the
		/// trailing siblings of node, then of the div, then of body.
		/// </summary>
		private void RemoveAfter(HtmlNode node)
		{
			var last = node.ParentNode;
			while (last != null && last.LastChild != node)
			{
				RemoveAllLinkedAttachments(last.LastChild);
				last.RemoveChild(last.LastChild);
			}

			if (last != null)
				RemoveAfter(last);
		}

		private void RemoveAllLinkedAttachments(HtmlNode input)
		{
			if (_attachments.Count > 0)
			{
				foreach (var imgNode in FindNodesImgs(input)) RemoveLinkedAttachments(imgNode);
			}
		}
		
		private IEnumerable<HtmlNode> FindNodesImgs(HtmlNode input)
		{
			if (input.Name.Equals("img"))	yield return input;
			
			foreach (var child in input.ChildNodes)
			{
				foreach (var img in FindNodesImgs(child))		yield return img;
			}
		}
		
		private void RemoveLinkedAttachments(HtmlNode imgNode)
		{
			if (!imgNode.Name.Equals("img"))
				throw new ArgumentException($"Invalid node: {imgNode.Name}", nameof(imgNode));

			if (imgNode.Attributes["src"] ==  null || !imgNode.Attributes["src"].Value.StartsWith("cid:"))
				return;
			
			var contentId = imgNode.Attributes["src"].Value.Substring("cid:".Length);
			var bracketContentId = $"<{contentId}>";

			// Walks backwards so RemoveAt skips no entry; src "cid:logo" removes attachments whose
			// ContentId is "logo" or "<logo>".
			for (var i = _attachments.Count - 1; i >= 0; i--)
			{
				var attachment = _attachments[i];
				if (string.Equals(attachment.ContentId, contentId) || string.Equals(attachment.ContentId, bracketContentId))
					_attachments.RemoveAt(i);
			}
		}
	}
}
