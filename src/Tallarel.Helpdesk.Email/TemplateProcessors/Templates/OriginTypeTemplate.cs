/*
 * Maps a domain OriginType onto the email layer's own OriginTypeTemplates enum, one to one for
 * User and Automation.
 */
using System;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.Email.TemplateProcessors.Templates
{
    public class OriginTypeTemplate
    {
        public static OriginTypeTemplates GetTemplate(OriginType baseType)
        {
            switch (baseType)
            {
                case OriginType.User:
                    return OriginTypeTemplates.User;
                case OriginType.Automation:
                    return OriginTypeTemplates.Automation;
                // Any other OriginType value throws ArgumentException instead of falling back to a
                // default.
                default:
                    throw new ArgumentException("Argument not defined");
            }
        }
    }

    public enum OriginTypeTemplates
    {
        User,
        Automation
    }
}
