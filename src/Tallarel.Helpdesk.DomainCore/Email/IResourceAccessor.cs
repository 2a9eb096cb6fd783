/*
 * Declares a lookup that returns the text of a named resource for a given Culture.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore.Email
{
    public interface IResourceAccessor
    {
        string ReadResource(Culture culture, string resourceName);
    }
}
