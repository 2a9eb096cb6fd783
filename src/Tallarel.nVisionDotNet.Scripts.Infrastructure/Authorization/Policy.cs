/*
 * Names under which the script authorization policies are registered.
 */
namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Authorization;

public static class Policy
{
    public const string ScriptAdmin    = "ScriptAdmin";
    public const string ScriptOperator = "ScriptOperator";
}
