/*
 * Turns an e-mail's HTML body into a sanitized ticket description. The input is parsed once, and
 * then the quote remover and every injected auto-content remover edit that parsed document in
 * turn. All of them share one NodeRemover built over the message attachments. BodyExtractor keeps
 * only the body content, the result is serialized and handed to WithFormattingSanitizer, which
 * gets two callbacks: one forwards nodes to the same NodeRemover, and one runs ImgCidReplacer on a
 * document with the same attachment list.
 */
using System.Collections.Generic;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer;
using Tallarel.nVision.Web.DomainCore.Logging;
using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders
{
    public class FromHtmlDescriptionBuilder
    {
        private readonly IEnumerable<IAutoContentRemover> _autoContentRemovers;
        private readonly ICoreModuleConfig _coreModuleConfig;
        private readonly ILoggerFactory _loggerFactory;

        public FromHtmlDescriptionBuilder(
            ILoggerFactory loggerFactory,
            IEnumerable<IAutoContentRemover> autoContentRemovers,
            ICoreModuleConfig coreModuleConfig)
        {
            _loggerFactory = loggerFactory;
            _autoContentRemovers = autoContentRemovers;
            _coreModuleConfig = coreModuleConfig;
        }

        /// <summary>
        /// The attachments list is the same instance the caller later stores as files, and here it
        /// is shared by NodeRemover and ImgCidReplacer; any change they make to it is seen by the
        /// caller.
        /// </summary>
        public string Build(string input, List<MailAttachment> attachments)
        {
            var nodeRemover = new NodeRemover(attachments);
            var inputHtml = new HtmlDocument();
            inputHtml.LoadHtml(input);

            var quoteRemover = new QuoteRemover(_coreModuleConfig);
            quoteRemover.Remove(inputHtml, nodeRemover);
            foreach (var autoContentRemover in _autoContentRemovers)
            {
                autoContentRemover.Remove(inputHtml, nodeRemover);
            }

            // The removers run before extraction, so they see the whole parsed document; from here
            // on only the body's children remain, wrapped in one div.
            inputHtml = new BodyExtractor().Extract(inputHtml);

            var resultHtml = inputHtml.DocumentNode.OuterHtml;
            var sanitizer = new WithFormattingSanitizer();

            var imgCidReplacer = new ImgCidReplacer();
            // Without this call the replacer has no logger and its warning is not written.
            imgCidReplacer.SetLogger(_loggerFactory);

            sanitizer.AddRemoveAction(node =>
            {
                nodeRemover.RemoveNode(node);
            });

            sanitizer.AddFinalAction(htmlDoc =>
            {
                imgCidReplacer.Replace(htmlDoc, attachments);
            });

            resultHtml = sanitizer.Sanitize(resultHtml);
            return resultHtml;
        }
    }
}
