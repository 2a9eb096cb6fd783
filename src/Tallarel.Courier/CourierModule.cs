namespace Tallarel.Courier
{
    /// <summary>
    /// Base of the modules a Courier end offers to its peer. Every concrete subclass found is
    /// registered under its interfaces, and the peer calls the methods of those interfaces.
    /// </summary>
    public abstract class CourierModule
    {
    }
}
