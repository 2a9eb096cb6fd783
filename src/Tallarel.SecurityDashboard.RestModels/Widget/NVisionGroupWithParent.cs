/*
 * A group node that links to its parent group, so the chain of parents can be followed upward.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class NVisionGroupWithParent
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public NVisionGroupWithParent Parent { get; set; }

        public string Type { get; set; }
    }
}
