/*
 * Generic email generator that takes its templates through the constructor. It adds three mail
 * post-processors and stamps the help desk name onto every template input before generation. The
 * settings field _nVisionSettings comes from the base EmailGenerator.
 */
using System.Collections.Generic;
using Tallarel.Core.App.Service.Utils.Email;
using Tallarel.Core.App.Service.Utils.Email.PostProcessor;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using ATemplateData = Tallarel.HelpDesk.Domain.Model.Utils.Email.ATemplateData;

namespace Tallarel.HelpDesk.App.Service.Utils.Email {
    public class CoreEmailGenerator<TTemplateData> : EmailGenerator<TTemplateData> where TTemplateData : ATemplateData {
        protected override IEnumerable<IEmailTemplate<TTemplateData>> Templates { get; }
        public CoreEmailGenerator(ITemplateProcessor templateProcessor,
            IEmailRepository emailRepository,
            INVisionSettingsService nVisionSettingsService, IEnumerable<IEmailTemplate<TTemplateData>> templates)
            : base(templateProcessor, emailRepository, nVisionSettingsService) {
            Templates = templates;
        }

        /// <summary>
        /// A new array is built on each read. The second processor receives the negation of
        /// IncomingEmailHandlerEnabled, so it is given true when incoming mail handling is off.
        /// </summary>
        protected override IEnumerable<IMailPostProcessor> MailPostProcessors => new IMailPostProcessor[] {
            new SetSubjectPostprocessor(),
            new IncomingMailHandlerDisabledPostprocessor(!_nVisionSettings.Email.IncomingEmailHandlerEnabled),
            new SetTableVisible()
        };

        protected override void PrepareInput(TTemplateData input) {
            // Base preparation runs first. HelpdeskName is then set from the appearance settings,
            // replacing any value already on the input.
            base.PrepareInput(input);
            input.HelpdeskName = _nVisionSettings.Appearance.HelpdeskName;
        }
    }
}
