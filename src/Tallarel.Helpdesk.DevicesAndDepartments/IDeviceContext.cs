/*
 * Entity Framework sets for departments, devices and fixed assets, with their types, statuses and
 * type folders. The repositories here query them through Find and LINQ, and each repository gets
 * this context by constructor injection.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;

namespace Tallarel.Helpdesk.DevicesAndDepartments
{
	public interface IDeviceContext
	{
		IDbSet<Department> Departments { get; set; }
		IDbSet<Device> Devices { get; set; }
		IDbSet<FixedAsset> FixedAssets { get; set; }
		IDbSet<FixedAssetType> FixedAssetTypes { get; set; }
		IDbSet<FixedAssetStatus> FixedAssetStatus { get; set; }
		IDbSet<FixedAssetTypeFolder> FixedAssetTypeFolders { get; set; }
	}
}
