/*
 * A map reference with an optional id, a name and a type.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class NVisionMap
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }
    }
}
