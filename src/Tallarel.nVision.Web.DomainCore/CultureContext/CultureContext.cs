/*
 * Plain settable holder of a nullable Culture, so the culture may be left unset.
 */
namespace Tallarel.nVision.Web.DomainCore.CultureContext
{
    public class CultureContext : ICultureContext
    {
        public Culture? Culture { get; set; }
    }
}
