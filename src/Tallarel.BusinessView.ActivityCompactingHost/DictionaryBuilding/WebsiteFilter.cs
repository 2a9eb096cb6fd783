namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    public class WebsiteFilter : IWebsiteFilter
    {
        public bool ShouldProcessHost(string host)
        {
            host = host.Trim().ToLower();
            if (host.StartsWith("file://"))
            {
                return false;
            }

            return true;
        }
    }
}
