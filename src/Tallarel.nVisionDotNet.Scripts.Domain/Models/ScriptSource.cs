/*
 * Four distinct numeric values; every later member is an alias, so BuiltIn equals Builtin.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models;

public enum ScriptSource
{
    Builtin = 0,
    Community = 1,
    Own = 2,
    Demo = 3,
    BuiltIn = Builtin,
    User = Own,
    Custom = Own,
    Predefined = Builtin,
    Tallarel = Builtin,
}
