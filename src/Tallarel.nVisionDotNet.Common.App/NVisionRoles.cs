/*
 * Role names as string constants, grouped by prefix into report, script, Hd, St and chat roles,
 * plus one that grants access to all departments. Each value equals its constant's name, so
 * renaming a constant does not change the stored role.
 */
namespace Tallarel.nVisionDotNet.Common.App;

public static class NVisionRoles
{
    public const string ReportAdmin = "ReportAdmin";
    public const string ReportOperator = "ReportOperator";
    public const string ScriptAdmin = "ScriptAdmin";
    public const string ScriptOperator = "ScriptOperator";
    public const string HdAdmin = "HdAdmin";
    public const string HdStaff = "HdStaff";
    public const string HdEndUser = "HdEndUser";
    public const string StAdmin = "StAdmin";
    public const string StEndUser = "StEndUser";
    public const string ChatFullAccess = "ChatFullAccess";
    public const string ChatWithStaffs = "ChatWithStaffs";
    public const string AccessToAllDepartments = "AccessToAllDepartments";
}
