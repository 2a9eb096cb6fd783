/*
 * Grant row giving one user access to one department; HasAccessToAsset matches its DepartmentId
 * against the asset's.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

public class UserDepartmentAccess
{
    private UserDepartmentAccess() //ef
    {
    }

    public int UserId { get; private set; }
    public int DepartmentId { get; private set; }
    public User User { get; private set; } = null!;
}
