/*
 * A data holder that carries only the name of a website group.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public class WebsiteGroup
    {
        public string Name { get; set; }
    }
}
