namespace Tallarel.Core.Domain.Model;

/// <summary>
/// Which connection pool and set of timeouts a database connection uses.
/// </summary>
public enum ConnectionOriginType
{
    User,
    Courier,
    Background
}
