/*
 * All is 0, then Audited 1 and NoAudited 2.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory
{
    public enum SoftwareAuditStatus
	{
		All = 0,
		Audited,
		NoAudited
	}
}
