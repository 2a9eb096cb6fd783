/*
 * FixedAsset, User, License and Group, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets
{
    public enum FixedAssetTypeCategory
    {
        FixedAsset,
        User,
        License,
        Group
    }
}
