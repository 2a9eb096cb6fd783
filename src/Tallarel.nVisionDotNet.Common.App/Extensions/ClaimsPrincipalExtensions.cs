using System;
using System.Linq;

using System.Security.Claims;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class ClaimsPrincipalExtensions
{
    /// <summary>
    /// Gets the user id from the claims in the <paramref name="claimsPrincipal"/>.<br />
    /// Returns <c>null</c> if the <paramref name="claimsPrincipal"/> is <c>null</c>
    /// or the user id was not found in the claims.
    /// </summary>
    public static int? GetUserId(this ClaimsPrincipal? claimsPrincipal)
    {
        if (claimsPrincipal == null)
            return null;

        // SingleOrDefault throws InvalidOperationException when more than one UserId claim exists.
        // A single claim whose value is not an integer yields null.
        return claimsPrincipal.Claims
            .Where(c => c.Type == "UserId")
            .Select(c =>
            {
                if (!int.TryParse(c.Value, out int result))
                    return (int?)null;

                return result;
            })
            .SingleOrDefault();
    }

    /// <summary>
    /// Gets the session token from the claims in the <paramref name="claimsPrincipal"/>.<br />
    /// Returns <c>null</c> if the <paramref name="claimsPrincipal"/> is <c>null</c>
    /// or the session token was not found in the claims.
    /// </summary>
    public static string? GetSessionToken(this ClaimsPrincipal? claimsPrincipal)
    {
        if (claimsPrincipal == null)
            return null;

        // Duplicate SessionToken claims throw instead of one being picked.
        return claimsPrincipal.Claims
            .Where(c => c.Type == "SessionToken")
            .Select(c => c.Value)
            .SingleOrDefault();
    }

    /// <summary>
    /// Gets the Username from the claims in the <paramref name="claimsPrincipal"/>.
    /// <br />
    /// Returns <c>null</c> if the <paramref name="claimsPrincipal"/> is <c>null</c>
    /// or the Username was not found in the claims.
    /// </summary>
    public static string? GetName(this ClaimsPrincipal? claimsPrincipal)
    {
        if (claimsPrincipal == null)
            return null;

        // Duplicate name claims throw. Only claims of type ClaimTypes.Name are matched.
        return claimsPrincipal.Claims
            .Where(c => c.Type == ClaimTypes.Name)
            .Select(c => c.Value)
            .SingleOrDefault();
    }

    /// <summary>
    /// Gets the NameIdentifier from the claims in the <paramref name="claimsPrincipal"/>.
    /// <br />
    /// Returns <c>null</c> if the <paramref name="claimsPrincipal"/> is <c>null</c>
    /// or the NameIdentifier was not found in the claims.
    /// </summary>
    public static string? GetNameIdentifier(this ClaimsPrincipal? claimsPrincipal)
    {
        if (claimsPrincipal == null)
            return null;

        return claimsPrincipal.Claims
            .Where(c => c.Type == ClaimTypes.NameIdentifier)
            .Select(c => c.Value)
            .SingleOrDefault();
    }

    /// <summary>
    /// Unlike the getters above, this one has no null check on the principal. It returns an empty
    /// array when there are no role claims.
    /// </summary>
    public static string[] GetRoles(this ClaimsPrincipal claimsPrincipal)
    {
        return claimsPrincipal.Claims
            .Where(c => c.Type == ClaimTypes.Role)
            .Select(c => c.Value)
            .ToArray();
    }

    public static bool HasRole(this ClaimsPrincipal claimsPrincipal, string roleName)
    {
        // Only claims of type ClaimTypes.Role count, and the value must equal roleName exactly,
        // including case.
        return claimsPrincipal.Claims.Any(c => c.Type == ClaimTypes.Role && c.Value == roleName);
    }

    public static bool HasAccessToAllDepartments(this ClaimsPrincipal claimsPrincipal)
    {
        return claimsPrincipal.HasRole("AccessToAllDepartments");
    }
}
