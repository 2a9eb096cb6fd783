/*
 * Names a folder that groups asset types; Id and Name have protected setters.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets
{
    public class FixedAssetTypeFolder : IEntity<int>
    {
        public int Id { get; protected set; }

        public string Name { get; protected set; }
    }
}
