/*
 * Adapts the core email generator to this module's template data. The templates are supplied
 * through the constructor rather than built here. The post-processor list names a subject-setting
 * step and a table-visibility step.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Core.App.Service.Utils.Email.PostProcessor;
using Tallarel.SecurityDashboard.Domain.Model.Utils.Email;
using ATemplateData = Tallarel.SecurityDashboard.Domain.Model.Utils.Email.ATemplateData;

namespace Tallarel.SecurityDashboard.App.Service.Utils.Email
{
    public class EmailGenerator<TTemplateData> : Core.App.Service.Utils.Email.EmailGenerator<TTemplateData>
        where TTemplateData : ATemplateData
    {
        protected override IEnumerable<IEmailTemplate<TTemplateData>> Templates { get; }

        public EmailGenerator(ITemplateProcessor templateProcessor, IEmailRepository emailRepository,
                            INVisionSettingsService nVisionSettingsService, IEnumerable<IEmailTemplate<TTemplateData>> templates)
                          : base(templateProcessor, emailRepository, nVisionSettingsService)
        {
            // The injected sequence is stored as given, so the templates available depend entirely
            // on what the container supplies.
            this.Templates = templates;            
        }

        /// <summary>
        /// The getter builds a new array with fresh post-processor instances on every read, subject
        /// step first and table step second.
        /// </summary>
        protected override IEnumerable<IMailPostProcessor> MailPostProcessors => new IMailPostProcessor[]
        {
            new SetSubjectPostprocessor(),
            new SetTableVisible()
        };
     
    }
}
