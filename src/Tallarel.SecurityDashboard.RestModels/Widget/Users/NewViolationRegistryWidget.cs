/*
 * Request to create the violation-registry widget; it names the group by string id and type.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class NewViolationRegistryWidget : NewWidget
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public override string Type => "ViolationRegistryWidget";
    }
}
