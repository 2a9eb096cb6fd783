namespace Tallarel.Conditionals
{
    /// <summary>
    /// The guard helpers under the namespace older files still import; they are core's Require
    /// (Tallarel.Core.Domain), reached through this name.
    /// </summary>
    public class Require : Tallarel.Core.Domain.Require
    {
    }
}
