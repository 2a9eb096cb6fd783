/*
 * A service reference made of a numeric id and a name.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class ServiceModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
