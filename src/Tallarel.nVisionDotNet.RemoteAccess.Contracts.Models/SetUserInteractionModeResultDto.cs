/*
 * Adds a boolean result to the VNC session key it inherits.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public class SetUserInteractionModeResultDto : VNCSessionResultDto
{
    public required bool Result { get; init; }
}
