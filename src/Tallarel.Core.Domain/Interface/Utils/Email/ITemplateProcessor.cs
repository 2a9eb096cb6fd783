/*
 * Renders template data into a string for a culture, using either a named resource template or
 * template content passed inline.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Interface.Utils.Email
{
    public interface ITemplateProcessor
    {
        string Produce<TTemplateData>(Culture culture, string resourceName, TTemplateData input);

        string ProduceCustom<TTemplateData>(Culture culture, string customTemplateContent, TTemplateData input);
    }
}
