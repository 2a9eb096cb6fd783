/*
 * Maps a pairing of a host id and a user id; only EF Core populates it.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

public class UserDevicePermission
{
    // Required by EF Core
    private UserDevicePermission()
    {
    }

    public int HostId { get; private set; }

    public int UserId { get; private set; }
}
