/*
 * Processes template data through an email template type chosen by the generic argument; that
 * template must accept the same data type.
 */
using Tallarel.Core.Domain.Model.Utils.Email.Template;

namespace Tallarel.Core.Domain.Interface.Utils.Email;

public interface IEmailGenerator<TTemplateData>
    where TTemplateData : ATemplateData
{
    void Process<TTemplate>(TTemplateData input)
        where TTemplate : IEmailTemplate<TTemplateData>;
}
