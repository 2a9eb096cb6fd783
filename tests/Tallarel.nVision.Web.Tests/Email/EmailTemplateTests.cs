/*
 * Renders a ticket public-comment notification in English through TemplateProcessor and the Razor
 * TemplateEngine. SetSubjectPostprocessor then takes the subject from the rendered HTML. The input
 * puts characters that need HTML encoding in the author's name, the ticket subject and a URL
 * query, and the asserts check which text is encoded and which HTML is kept.
 */
using System;
using Tallarel.Core.App.Service.Utils.Email;
using Tallarel.Core.App.Service.Utils.Email.PostProcessor;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.RazorTemplate;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded;
using Tallarel.HelpDesk.App;
using Tallarel.nVision.Web.DomainCore;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Email
{
    /// <summary>
    /// A Helpdesk notification is rendered from its template file beside the exe through the
    /// Razor engine, and its title becomes the mail's subject.
    /// </summary>
    public class EmailTemplateTests
    {
        [Fact]
        public void PublicCommentNotification_RendersItsTemplateFile_IntoSubjectAndEncodedBody()
        {
            var config = new HDModuleConfig();
            var processor = new TemplateProcessor(config, new TemplateEngine(), new TranslationServiceProvider(config));
            var author = new User { Id = 2, FullName = "Anna <Admin>", Email = "anna@example.com" };
            var data = new TicketPublicCommentAddedTemplateData
            {
                HelpdeskName = "Service desk",
                Ticket = new Ticket(author, author, "Printer & scanner", "<p>broken</p>", null, null),
                CurrentComment = new TicketCommentTemplateData { Content = "<b>Fixed</b>", User = author },
                TicketUrl = new Uri("http://localhost/tickets/1?a=1&b=2")
            };
            // The template is built with null dependencies because only its TemplateName is used
            // here.
            var template = new TicketPublicCommentAddedWatcherTemplate(null, null);

            var message = new OutgoingEmailMessage { Content = processor.Produce(Culture.En, template.TemplateName, data) };
            // Moves the rendered title into Subject; the last assert checks that the <title>
            // element is no longer in the body afterwards.
            new SetSubjectPostprocessor().Process(message);

            // The subject keeps & as plain text, and #0 is the number of the unsaved ticket.
            Assert.Equal("[Service desk] #0 Printer & scanner - new comment", message.Subject);
            // Plain-text fields are HTML-encoded, the comment Content is inserted as HTML, and the
            // URL's & becomes &amp; inside the href attribute.
            Assert.Contains("Anna &lt;Admin&gt; commented on ticket #0", message.Content);
            Assert.Contains("<div><b>Fixed</b></div>", message.Content);
            Assert.Contains("href=\"http://localhost/tickets/1?a=1&amp;b=2\"", message.Content);
            Assert.DoesNotContain("<title>", message.Content);
        }
    }
}
