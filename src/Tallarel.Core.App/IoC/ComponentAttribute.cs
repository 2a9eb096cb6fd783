using System;

namespace Tallarel.Core.App.IoC
{
    /// <summary>
    /// Marks a class as a container component. The installers register these classes by the
    /// interfaces they are based on; the mark itself carries no settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ComponentAttribute : Attribute
    {
    }
}
