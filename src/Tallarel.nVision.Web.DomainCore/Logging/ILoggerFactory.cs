/*
 * Returns a logger; the name argument is optional and defaults to null.
 */
namespace Tallarel.nVision.Web.DomainCore.Logging
{
    public interface ILoggerFactory
    {
        ILogger Get(string name = null);
    }
}
