/*
 * Admin (0) is the default. ScriptAdmin and ManageScript equal Admin; ScriptOperator, RunScript
 * and User equal Operator (1); None equals NoAccess (2).
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    public enum UserRoleScript
    {
        Admin,
        Operator,
        NoAccess,
        Reserved1,
        EditScript,
        ScriptAdmin = Admin,
        ScriptOperator = Operator,
        ManageScript = Admin,
        RunScript = Operator,
        User = Operator,
        None = NoAccess,
    }
}
