using System;

namespace Tallarel.Core.Domain.Attributes.DI
{
    /// <summary>
    /// Marks a class as a container component. The module installers register these classes by
    /// the types they are based on; the mark itself carries no settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DIComponentAttribute : Attribute
    {
    }
}
