/*
 * Base for generators that turn typed template data into a queued outgoing mail. A subclass
 * supplies the candidate templates and the post-processors. Process picks the template by its
 * type, lets PrepareInput adjust the data and takes metadata from the template. It then renders
 * the HTML through the template processor, lets each enabled post-processor rewrite the message,
 * and passes message and metadata to the email repository.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.App.Service.Utils.Email.PostProcessor;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Courier.Settings;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;

namespace Tallarel.Core.App.Service.Utils.Email
{
    public abstract class EmailGenerator<TTemplateData>
        : IEmailGenerator<TTemplateData>
        where TTemplateData : ATemplateData
    {
        protected readonly ITemplateProcessor _templateProcessor;
        protected readonly IEmailRepository _emailRepository;
        protected readonly NVisionSettings _nVisionSettings;

        protected abstract IEnumerable<IEmailTemplate<TTemplateData>> Templates { get; }

        protected abstract IEnumerable<IMailPostProcessor> MailPostProcessors { get; }

        protected EmailGenerator(ITemplateProcessor templateProcessor, IEmailRepository emailRepository,
            INVisionSettingsService nVisionSettingsService)
        {
            _templateProcessor = templateProcessor;
            _emailRepository = emailRepository;
            // Settings are fetched once, with argument false, when the generator is built and are
            // kept for its lifetime.
            _nVisionSettings = nVisionSettingsService.Get(false);
        }

        /// <summary>
        /// Hook that runs before the template builds its metadata and before rendering, so changes
        /// made here reach both; the default leaves the input as is.
        /// </summary>
        protected virtual void PrepareInput(TTemplateData input)
        {
        }

        /// <summary>
        /// Renders the TTemplate among Templates for the input, in the template's fixed culture or
        /// else the appearance culture, runs the post-processors and queues the mail. A template
        /// that gives no metadata or no addressee sends nothing.
        /// </summary>
        public void Process<TTemplate>(TTemplateData input)
            where TTemplate : IEmailTemplate<TTemplateData>
        {
            // First throws InvalidOperationException when Templates holds no TTemplate; with
            // several matches, the first in enumeration order is used.
            var template = Templates.OfType<TTemplate>().First();

            PrepareInput(input);
            var metadata = template.Process(input);
            if (metadata?.Addressee == null)
            {
                return;
            }

            var culture = template.FixedCulture ?? _nVisionSettings.Appearance.Culture;
            var message = new OutgoingEmailMessage
            {
                Content = _templateProcessor.Produce(culture, template.TemplateName, input),
                To = metadata.Addressee.ToString(),
                AutoSubmitted = metadata.AutoSubmitted,
                Attachments = metadata.Attachments,
                InReplyTo = metadata.InReplyTo,
                MessageId = metadata.MessageId,
                References = metadata.References
            };

            // Post-processors run in the order MailPostProcessors yields them, each on the content
            // left by the previous one; those whose CanProcess is false are skipped.
            foreach (var postProcessor in MailPostProcessors.Where(p => p.CanProcess()))
            {
                postProcessor.Process(message);
            }

            _emailRepository.Add(message, metadata);
        }
    }
}
