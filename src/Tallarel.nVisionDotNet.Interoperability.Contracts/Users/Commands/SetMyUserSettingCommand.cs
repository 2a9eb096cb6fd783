/*
 * Carries a setting key and an optional value; unlike the refresh commands, it is an ICommand
 * without a partitioning attribute.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

public class SetMyUserSettingCommand: ICommand
{
    /// <summary>
    /// null! only silences the compiler warning; Key stays null until a caller sets it.
    /// </summary>
    public string Key { get; set; } = null!;
    public string? Value { get; set; } = null!;
}
