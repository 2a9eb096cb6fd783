/*
 * Specialises the core email generator for BusinessView template data. Templates arrive through
 * the constructor, the post-processors are a fixed pair, and input preparation adds the business
 * view name after the base preparation. The base class receives the template processor, repository
 * and settings service.
 */
using Tallarel.BusinessView.Domain.Model.Utils.Email;
using Tallarel.Core.App.Service.Utils.Email;
using Tallarel.Core.App.Service.Utils.Email.PostProcessor;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using System.Collections.Generic;

namespace Tallarel.BusinessView.App.Service.Utils.Email
{
    using ATemplateData = Tallarel.BusinessView.Domain.Model.Utils.Email.ATemplateData;
    public class EmailGenerator<TTemplateData> : Tallarel.Core.App.Service.Utils.Email.EmailGenerator<TTemplateData>
        where TTemplateData : ATemplateData
    {
        /// <summary>
        /// Set only in the constructor to the injected templates.
        /// </summary>
        protected override IEnumerable<IEmailTemplate<TTemplateData>> Templates { get; }

        public EmailGenerator(
            ITemplateProcessor templateProcessor, 
            IEmailRepository emailRepository, 
            INVisionSettingsService nVisionSettingsService,
            IEnumerable<IEmailTemplate<TTemplateData>> templates) 
                : base(templateProcessor, emailRepository, nVisionSettingsService)
        {
            Templates = templates;
        }

        protected override IEnumerable<IMailPostProcessor> MailPostProcessors
        {
            get
            {
                // A new array is built on every read, so nothing is shared between calls: the
                // subject setter first, then the table visibility step.
                return new IMailPostProcessor[]
                {
                    new SetSubjectPostprocessor(),
                    new SetTableVisible()
                };
            }
        }

        protected override void PrepareInput(TTemplateData input)
        {
            // The base preparation runs first, so the name set below is final and replaces any
            // value the base may have given it.
            base.PrepareInput(input);

            input.BusinessViewName = _nVisionSettings.Appearance.BusinessViewName;
        }
    }
}
