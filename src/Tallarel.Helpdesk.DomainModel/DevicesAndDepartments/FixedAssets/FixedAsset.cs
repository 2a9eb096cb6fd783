/*
 * Models a fixed asset as scalar foreign-key ids, each paired with a navigation property for its
 * type, status, responsible user, owning device and owning department.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets
{
    public class FixedAsset : IEntity<int>
    {
        /// <summary>
        /// Sets only Id; every other property keeps its default until the protected setters fill
        /// it.
        /// </summary>
        public FixedAsset(int id)
        {
            Id = id;
        }

        protected FixedAsset()
        {
        }

        public int Id { get; protected set; }

        public string Name { get; protected set; }

        public int TypeId { get; protected set; }

        public int StatusId { get; protected set; }

        /// <summary>
        /// ResponsibleUserId, OwnerHostId and OwnerDepartmentId are nullable, so an asset may have
        /// no responsible user, host or department, while TypeId and StatusId are plain ints.
        /// </summary>
        public int? ResponsibleUserId { get; protected set; }

        public int? OwnerHostId { get; protected set; }

        public int? OwnerDepartmentId { get; protected set; }

        public string SerialNumber { get; protected set; }

        public string InventoryNumber { get; protected set; }

        public bool Deleted { get; protected set; }

        public virtual FixedAssetType Type { get; protected set; }

        public virtual FixedAssetStatus Status { get; protected set; }

        public virtual User ResponsibleUser { get; protected set; }

        /// <summary>
        /// OwnerHost is a Device and is the navigation counterpart of OwnerHostId.
        /// </summary>
        public virtual Device OwnerHost { get; protected set; }

        public virtual Department OwnerDepartment { get; protected set; }
    }
}
