/*
 * Replaces img elements whose src has the form cid:... with img elements that carry the matching
 * attachment as a base64 data URI. Replace collects every img in the tree and matches each src
 * against attachment content IDs, with or without angle brackets. Each match is swapped for a text
 * node holding the new markup. A space is put before or after the new image when it would
 * otherwise run into adjacent text, and SetLogger is optional, only enabling a warning.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.nVision.Web.DomainCore.Logging;
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html
{
    public class ImgCidReplacer
    {
        private ILogger _logger;

        /// <summary>
        /// These inline element names are treated like text when deciding whether the image needs a
        /// separating space.
        /// </summary>
        private readonly string[] _textNodeNames = { "b", "i", "u" };

        public void SetLogger(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.Get();
        }

        public void Replace(HtmlDocument input, IEnumerable<MailAttachment> attachments)
        {
            if (attachments != null)
            {
                var imgNodes = FindNodesToReplace(input.DocumentNode);
                // FindNodesToReplace is a lazy iterator over live child collections, so the array
                // is taken first; this keeps the replacements from changing the tree while it is
                // still being walked.
                Replace(imgNodes.ToArray(), attachments);
            }
        }

        /// <summary>
        /// A null attachment still yields an image with empty alt, type and data, after a warning
        /// when a logger is set.
        /// </summary>
        private HtmlNode CreateReplacement(MailAttachment attachment, HtmlNode imgNode)
        {
            if (attachment == null && _logger != null)
            {
                _logger.Warn("Attachment not found. Cannot create replacement.");
            }

            var attachmentContent = attachment != null ? attachment.Content : string.Empty;
            var attachmentFileName = attachment != null ? attachment.Filename : string.Empty;
            var attachmentType = attachment != null ? attachment.ContentType: string.Empty;
            return CreateReplacement(attachmentContent, attachmentType, attachmentFileName, imgNode);
        }

        /// <summary>
        /// The markup is built as a string and wrapped in a text node, so it is written out as is
        /// when the document is serialized. Only alt and src are set, so other attributes of the
        /// original img are dropped. Example: "see&lt;img src="cid:a"&gt;now" becomes "see &lt;img
        /// ...&gt; now", while "see &lt;img ...&gt; now" gets no extra spaces.
        /// </summary>
        private HtmlNode CreateReplacement(string attachmentContent, string attachmentType, string attachmentFileName, HtmlNode imgNode)
        {
            var prefix = (IsTextWithNoWhitespaceSuffix(imgNode.PreviousSibling) ? " " : string.Empty);
            var suffix = (IsTextWithNoWhitespacePrefix(imgNode.NextSibling) ? " " : string.Empty);

            // The filename and type are HTML-encoded, while the content goes in unchanged as the
            // base64 text stored on the attachment.
            var replacementHtml = prefix + "<img alt=\"" + WebUtility.HtmlEncode(attachmentFileName) + "\" src=\"data:" + WebUtility.HtmlEncode(attachmentType) + ";base64," + attachmentContent + "\">" + suffix;
            return imgNode.OwnerDocument.CreateTextNode(replacementHtml);
        }

        private IEnumerable<HtmlNode> FindNodesToReplace(HtmlNode input)
        {
            foreach (var node in input.ChildNodes)
            {
                if (node.Name.Equals("img"))
                {
                    yield return node;
                }
                else
                {
                    foreach (var subNode in FindNodesToReplace(node))
                    {
                        yield return subNode;
                    }
                }
            }
        }

        private bool IsTextNode(HtmlNode node)
        {
            return
                node.NodeType == HtmlNodeType.Text ||
                _textNodeNames.Contains(node.Name);
        }

        /// <summary>
        /// For b, i and u the check descends into the first child, so "&lt;b&gt; x&lt;/b&gt;"
        /// counts as starting with whitespace; an empty b, or a first child such as a span, gives
        /// false.
        /// </summary>
        private bool IsTextWithNoWhitespacePrefix(HtmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            if (!IsTextNode(node))
            {
                return false;
            }

            if (node.NodeType != HtmlNodeType.Text)
            {
                return IsTextWithNoWhitespacePrefix(node.FirstChild);
            }

            return !Regex.IsMatch(node.InnerText, @"^\s");
        }

        /// <summary>
        /// This mirrors the prefix check using the last child; e.g. "&lt;b&gt;bold&lt;/b&gt;"
        /// before the image ends without whitespace and so earns a leading space.
        /// </summary>
        private bool IsTextWithNoWhitespaceSuffix(HtmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            if (!IsTextNode(node))
            {
                return false;
            }

            if (node.NodeType != HtmlNodeType.Text)
            {
                return IsTextWithNoWhitespaceSuffix(node.LastChild);
            }

            return !Regex.IsMatch(node.InnerText, @"\s$");
        }

        private void Replace(HtmlNode[] imgNodes, IEnumerable<MailAttachment> attachments)
        {
            foreach (var node in imgNodes)
            {
                Replace(node, attachments);
            }
        }

        private void Replace(HtmlNode imgNode, IEnumerable<MailAttachment> attachments)
        {
            // Null name, attributes or attachments make the call a no-op, whereas a non-img node,
            // checked next, throws.
            if (imgNode?.Name == null || imgNode.Attributes == null || attachments == null)
            {
                return;
            }

            if (!imgNode.Name.Equals("img"))
            {
                throw new System.ArgumentException("Invalid node: " + imgNode.Name, nameof(imgNode));
            }

            if (imgNode.Attributes["src"]?.Value == null || !imgNode.Attributes["src"].Value.StartsWith("cid:"))
            {
                return;
            }

            // Example: src "cid:logo@x" gives cid "logo@x", which matches a ContentId of "logo@x"
            // or "<logo@x>" in an ordinal, case-sensitive comparison; attachments without a
            // ContentId never match.
            var cidValue = imgNode.Attributes["src"].Value;
            var cid = cidValue.Substring("cid:".Length);
            var cidWithChevrons = "<" + cid + ">";
            var attachmentsWithContentId = attachments
                .Where(a => !string.IsNullOrEmpty(a?.ContentId))
                .Where(a => string.Equals(a.ContentId, cid) || string.Equals(a.ContentId, cidWithChevrons));

            // Each matching attachment triggers a replacement attempt on the same img node, and
            // the null-conditional covers a node that has no parent.
            foreach (var attachment in attachmentsWithContentId)
            {
                var replacement = CreateReplacement(attachment, imgNode);
                imgNode?.ParentNode?.ReplaceChild(replacement, imgNode);
            }
        }
    }
}
