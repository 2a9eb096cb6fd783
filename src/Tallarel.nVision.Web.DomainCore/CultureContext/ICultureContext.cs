/*
 * Exposes a settable, nullable Culture, so a context can carry no culture at all.
 */
namespace Tallarel.nVision.Web.DomainCore.CultureContext
{
    public interface ICultureContext
    {
        Culture? Culture { get; set; }
    }
}
