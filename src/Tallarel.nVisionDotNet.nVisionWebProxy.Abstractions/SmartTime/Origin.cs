/*
 * Source of a change: an origin kind plus an optional user.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime;

public class Origin(OriginType type)
{
    public OriginType Type { get; private set; } = type;

    public OriginUser? User { get; set; }
}
