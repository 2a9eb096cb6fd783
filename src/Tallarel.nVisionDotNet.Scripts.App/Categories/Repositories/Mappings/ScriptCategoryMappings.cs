/*
 * Turns a script category entity into a DTO that carries its creator and last updater as user
 * summaries and its scripts as summaries sorted by name. Map works on an entity that is already in
 * memory. MapExpression builds the same shape as a query projection. In both, a user id with no
 * matching user object gives an empty name and Deleted set to true, and a null user id gives no
 * user summary at all.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Mappings;

/// <summary>
/// Two copies of the same mapping: Map runs in memory, MapExpression is translated to SQL. A change
/// to one must be made to the other, or the results will differ.
/// </summary>
public static class ScriptCategoryMappings
{
    /// <summary>
    /// Full name first, then user name, then an empty string; null never comes back.
    /// </summary>
    private static string GetUserName(User? user)
    {
        // The user navigation can be null even when the matching id is set, so this check must
        // come before any property is read.
        if (user is null)
        {
            return string.Empty;
        }

        // IsNullOrEmpty only skips null or empty text, so a full name made only of spaces is still
        // returned; an empty full name with user name "u1" gives "u1".
        if (!string.IsNullOrEmpty(user.FullName))
        {
            return user.FullName;
        }

        if (!string.IsNullOrEmpty(user.UserName))
        {
            return user.UserName;
        }

        // Reached when the user exists but has neither name, the same result as a null user.
        return string.Empty;
    }

    /// <summary>
    /// c.Scripts must be non-null, because Select is called on it directly. CreatedByUser and
    /// UpdatedByUser must be loaded beforehand, or every set user id maps to an empty name with
    /// Deleted true.
    /// </summary>
    public static ScriptCategoryDto Map(ScriptCategory c)
    {
        // CreatedBy and UpdatedBy become null only when the id itself is null, whatever the
        // navigation holds. Scripts are copied into a new array sorted by Name with the default
        // string comparer; sorting happens after projection, so only Id, Name and SoftDeleted are
        // read from each script.
        return new ScriptCategoryDto
        {
            Id = c.Id,
            Name = c.Name,
            IsDefault = c.IsDefault,
            CreatedBy = c.CreatedBy is null
                ? null
                : new UserDto
                {
                    Id = c.CreatedBy.Value,
                    Name = GetUserName(c.CreatedByUser),
                    Deleted = c.CreatedByUser is null || c.CreatedByUser.Deleted
                },
            UpdatedBy = c.UpdatedBy is null
                ? null
                : new UserDto
                {
                    Id = c.UpdatedBy.Value,
                    Name = GetUserName(c.UpdatedByUser),
                    Deleted = c.UpdatedByUser is null || c.UpdatedByUser.Deleted
                },
            CreatedAt = c.CreatedDate,
            UpdatedAt = c.UpdatedDate,
            Scripts = [.. c.Scripts.Select(x => new ScriptSimpleDto
            {
                Id = x.Id,
                Name = x.Name,
                Deleted = x.SoftDeleted,
            }).OrderBy(x => x.Name)]
        };
    }

    /// <summary>
    /// Written only with ternaries and null comparisons so the provider can translate it; calling
    /// GetUserName here would not translate to SQL.
    /// </summary>
    public static Expression<Func<ScriptCategory, ScriptCategoryDto>> MapExpression => c => new ScriptCategoryDto
    {
        Id = c.Id,
        IsDefault = c.IsDefault,
        Name = c.Name,
        CreatedBy = c.CreatedBy.HasValue
                ? new UserDto
                {
                    Id = c.CreatedBy.Value,
                    Name = c.CreatedByUser == null
                                            ? ""
                                            : !string.IsNullOrEmpty(c.CreatedByUser.FullName)
                                                ? c.CreatedByUser.FullName
                                                : !string.IsNullOrEmpty(c.CreatedByUser.UserName)
                                                    ? c.CreatedByUser.UserName
                                                    : "",
                    Deleted = c.CreatedByUser == null || c.CreatedByUser.Deleted
                }
                : null,
        UpdatedBy = c.UpdatedBy.HasValue
                ? new UserDto
                {
                    Id = c.UpdatedBy.Value,
                    Name = c.UpdatedByUser == null
                                            ? ""
                                            : !string.IsNullOrEmpty(c.UpdatedByUser.FullName)
                                                ? c.UpdatedByUser.FullName
                                                : !string.IsNullOrEmpty(c.UpdatedByUser.UserName)
                                                    ? c.UpdatedByUser.UserName
                                                    : "",
                    Deleted = c.UpdatedByUser == null || c.UpdatedByUser.Deleted
                }
                : null,
        CreatedAt = c.CreatedDate,
        UpdatedAt = c.UpdatedDate,

        Scripts = c.Scripts.Select(x => new ScriptSimpleDto
                {
                    Id = x.Id,
                    Name = x.Name,
                    Deleted = x.SoftDeleted,
                }).OrderBy(x => x.Name).ToArray()
    };
}
