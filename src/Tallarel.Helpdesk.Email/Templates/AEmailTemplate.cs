/*
 * Base for email templates. It derives a template name from the subclass's namespace and class
 * name, and leaves the mapping from typed input to outgoing message metadata to subclasses.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq;
using ATemplateData = Tallarel.HelpDesk.Domain.Model.Utils.Email.ATemplateData;

namespace Tallarel.Helpdesk.Email.Templates;

public abstract class AEmailTemplate<TTemplateData> : IEmailTemplate<TTemplateData> where TTemplateData : ATemplateData
{
    private string _templateName;
    public virtual Culture? FixedCulture => null;

    public string TemplateName
    {
        get
        {
            // Computed on first access and then cached in _templateName.
            if (string.IsNullOrEmpty(_templateName))
            {
                var templateType = GetType();

                // Keeps the namespace segments after the last "Templates" segment. For example,
                // namespace ...Email.Templates.Tickets.TicketCreated with class
                // TicketCreatedAssigneeTemplate gives Tickets\TicketCreated\TicketCreatedAssignee.
                // With no "Templates" segment, every segment is kept.
                var templateLocationParts = templateType.Namespace.Split('.').AsEnumerable()
                    .Reverse()
                    .TakeWhile(part => part != "Templates")
                    .Reverse()
                    .ToList();

                // Removes every occurrence of "Template" from the class name, not only a trailing
                // one.
                templateLocationParts.Add(templateType.Name.Replace("Template", ""));

                _templateName = string.Join(@"\", templateLocationParts);
            }

            return _templateName;
        }
    }

    public abstract OutgoingEmailMessageMetadata Process(TTemplateData input);
}
