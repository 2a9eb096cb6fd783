/*
 * Base for email templates: it derives each template's name from where its class sits under the
 * Templates namespace and leaves building outgoing message metadata from typed input to
 * subclasses. The name is computed on first read and cached.
 */
using Tallarel.SecurityDashboard.Domain.Model.Utils.Email;
using ATemplateData = Tallarel.SecurityDashboard.Domain.Model.Utils.Email.ATemplateData;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using System;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.SecurityDashboard.Email.Templates
{
    [SuppressMessage("ReSharper", "UnusedMemberInSuper.Global", Justification="MQ may call this method later")]
    public abstract class AEmailTemplate<TTemplateData> : IEmailTemplate<TTemplateData>
        where TTemplateData : ATemplateData
    {
        private string _templateName;

        public string TemplateName
        {
            get
            {
                if (string.IsNullOrEmpty(_templateName))
                {
                    var type = GetType();
                    // Keeps the namespace segments after the last "Templates" segment, in order;
                    // e.g. Tallarel.SecurityDashboard.Email.Templates.Users gives [Users]. With no
                    // such segment, every segment is kept.
                    var pathParts = type.Namespace.Split('.').AsEnumerable()
                        .Reverse()
                        .TakeWhile(part => part != "Templates")
                        .Reverse()
                        .ToList();
                    
                    // Every "Template" substring is removed from the class name, so
                    // ResetPasswordTemplate in Templates.Users yields Users\ResetPassword.
                    pathParts.Add(type.Name.Replace("Template", ""));
                    
                    _templateName = string.Join("\\", pathParts);
                }
                
                return _templateName;
            }
        }

        public abstract OutgoingEmailMessageMetadata Process(TTemplateData input);
    
        /// <summary>
        /// Subclasses may override this to return a specific Culture; the base returns none.
        /// </summary>
        public virtual Culture? FixedCulture => null;
	}
}
