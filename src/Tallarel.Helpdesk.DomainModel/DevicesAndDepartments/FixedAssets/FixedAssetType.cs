/*
 * Describes an asset type by name and category, flags whether it is built in, and places it in a
 * FixedAssetTypeFolder through both FolderId and Folder.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets
{
    public class FixedAssetType : IEntity<int>
    {
        public int Id { get; protected set; }

        public string Name { get; protected set; }

        public FixedAssetTypeCategory Category { get; protected set; }

        public bool Buildin { get; protected set; }
        
        public int FolderId { get; protected set; }

        public virtual FixedAssetTypeFolder Folder { get; protected set; }
    }
}
