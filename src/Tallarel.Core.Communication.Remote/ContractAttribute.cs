using System;

namespace Tallarel.Core.Communication.Remote
{
    /// <summary>
    /// Marks an interface as a contract of calls exchanged with the nVision server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public sealed class ContractAttribute : Attribute
    {
    }
}
