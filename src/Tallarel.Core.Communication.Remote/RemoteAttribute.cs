using System;

namespace Tallarel.Core.Communication.Remote
{
    /// <summary>
    /// Marks an interface as a module whose calls are carried to and from the nVision server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public sealed class RemoteAttribute : Attribute
    {
    }
}
