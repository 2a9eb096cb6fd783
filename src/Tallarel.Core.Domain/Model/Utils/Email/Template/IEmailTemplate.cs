/*
 * Email template contracts. The base exposes a name and an optional fixed culture, and the typed
 * form turns template data into message metadata.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Model.Utils.Email.Template;

public interface IEmailTemplate
{
    Culture? FixedCulture { get; }

    string TemplateName { get; }
}

public interface IEmailTemplate<in TTemplateData> : IEmailTemplate
    where TTemplateData : ATemplateData
{
    OutgoingEmailMessageMetadata Process(TTemplateData input);
}
