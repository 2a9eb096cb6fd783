/*
 * Defines a sort direction and turns it into two flags. IsSet reports whether ordering was
 * requested, and through asc whether it runs ascending. A null direction and None both count as
 * not set.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Queries;

public enum OrderDirection
{
    None = 0,
    Asc = 1,
    Desc = 2
}

public static class OrderDirectionExtensions
{
    public static bool IsSet(this OrderDirection? orderDirection, out bool asc)
    {
        // An out parameter must be assigned on every path, including the not-set and throwing
        // ones, so callers should read asc only when the result is true.
        asc = false;

        if (orderDirection == null)
        {
            return false;
        }

        switch (orderDirection.Value)
        {
            case OrderDirection.Asc:
                asc = true;
                return true;
            case OrderDirection.Desc:
                asc = false;
                return true;
            case OrderDirection.None:
                return false;
            default:
                // Reached for any value cast from an integer outside 0 to 2, such as
                // (OrderDirection)5.
                throw new ArgumentOutOfRangeException(nameof(orderDirection));
        }
    }
    
    /// <summary>
    /// Same mapping as the nullable overload, but without the null case.
    /// </summary>
    public static bool IsSet(this OrderDirection orderDirection, out bool asc)
    {
        asc = false;

        switch (orderDirection)
        {
            case OrderDirection.Asc:
                asc = true;
                return true;
            case OrderDirection.Desc:
                asc = false;
                return true;
            case OrderDirection.None:
                return false;
            default:
                throw new ArgumentOutOfRangeException(nameof(orderDirection));
        }
    }
}
