/*
 * Base for typed email templates: subclasses implement Process to turn template data into outgoing
 * message metadata and may override FixedCulture. They inherit a template name built from their
 * namespace and class name.
 */
using Tallarel.BusinessView.Email.Url;
using Tallarel.BusinessView.Email.Helper;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Tallarel.BusinessView.Email.Templates
{
    public abstract class AEmailTemplate<TTemplateData> : IEmailTemplate<TTemplateData>
        where TTemplateData : ATemplateData
    {
        /// <summary>
        /// Cache for TemplateName; empty until the first read computes it.
        /// </summary>
        string _templateName;

        public abstract OutgoingEmailMessageMetadata Process(TTemplateData input);

        /// <summary>
        /// Null unless a subclass overrides it.
        /// </summary>
        public virtual Culture? FixedCulture
        {
            get { return null; }
        }

        public string TemplateName
        {
            get
            {
                // There is no locking, so two concurrent first reads may both compute the name;
                // they produce the same string.
                if (string.IsNullOrEmpty(_templateName))
                {
                    // Derive template name from namespace.
                    var type = GetType();

                    var nsParts = type.Namespace.Split('.');
                    // Keeps the namespace segments after the last "Templates" segment, in their
                    // order; if no segment is "Templates", every segment is kept.
                    var namespaceSections = nsParts.AsEnumerable().Reverse().TakeWhile(part => part != "Templates").Reverse();

                    var classParts = new List<string>(namespaceSections);

                    // Replace removes every "Template" in the name, not only a suffix:
                    // ProductivityReportTemplate becomes ProductivityReport.
                    classParts.Add(type.Name.Replace("Template", ""));

                    // Example: Tallarel.BusinessView.Email.Templates.Users.ResetPasswordTemplate
                    // gives "Users\ResetPassword".
                    _templateName = string.Join("\\", classParts);
                }

                return _templateName;
            }
        }
    }
}
