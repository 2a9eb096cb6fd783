/*
 * Describes one asset status with a sort Order, text, description, an int Color and a Default
 * flag; its setters are protected.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets
{
    public class FixedAssetStatus : IEntity<int>
    {
        public int Id { get; protected set; }

        public int Order { get; protected set; }

        public string Description { get; protected set; }

        public string Text { get; protected set; }

        public int Color { get; protected set; }

        public bool Default { get; protected set; }
    }
}
