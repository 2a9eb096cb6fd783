/*
 * Decides per host name whether website activity is processed.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public interface IWebsiteFilter
    {
        bool ShouldProcessHost(string host);
    }
}
