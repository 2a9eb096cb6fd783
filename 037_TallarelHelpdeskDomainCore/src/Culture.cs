using System;

namespace Tallarel.nVision.Web.DomainCore
{
    /// <summary>
    /// Members take 0 to 3, not powers of two, so combining them with | gives wrong results: Pl is
    /// 0 and En|De equals Es.
    /// </summary>
    [Flags]
    public enum Culture
    {
        Pl,
        En,
        De,
        Es
    }
}
