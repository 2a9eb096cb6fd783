/*
 * Command with no typed result that carries only a setting key, which is settable and not
 * required, so it may arrive null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;

public class DeleteMyUserSettingCommand : ICommand
{
    public string Key { get; set; }
}
