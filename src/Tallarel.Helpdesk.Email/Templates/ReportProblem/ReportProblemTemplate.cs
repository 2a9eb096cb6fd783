/*
 * Builds the metadata for a problem report email that always goes to the support address carried
 * in the data, and FixedCulture always renders it in English. The data also holds the description,
 * reporter address, subject, version and view URL.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Email.Templates.ReportProblem;

public class ReportProblemTemplate(MessageIdGenerator messageIdGenerator) : AEmailTemplate<ReportProblemTemplateData>
{
    public override Culture? FixedCulture => Culture.En;

    public override OutgoingEmailMessageMetadata Process(ReportProblemTemplateData input)
    {
        return new OutgoingEmailMessageMetadata
        {
            MessageId = messageIdGenerator?.GenerateMessageId(),
            AutoSubmitted = AutoSubmitted.No,
            Addressee = new System.Net.Mail.MailAddress(input.TallarelSupportEmail),
            References = [],
            InReplyTo = [],
            Attachments = []
        };
    }
}

public class ReportProblemTemplateData : ATemplateData
{
    public string TallarelSupportEmail { get; set; }
    public string Description { get; set; }
    public string ReporterEmailAddress { get; set; }
    public string Subject { get; set; }
    public string Version { get; set; }
    public string ViewUrl { get; set; }
}
