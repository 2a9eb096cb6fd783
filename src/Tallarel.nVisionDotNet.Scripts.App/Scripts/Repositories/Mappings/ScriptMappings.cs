/*
 * The two list expressions differ only in DraftVersion: the first always leaves it null, and the
 * second fills it from the script's versions inside the same query. The detail mappings work on
 * loaded entities and share private helpers for the category, the creator and a version.
 * MapToVersionDetailDto goes through the three-argument MapBuiltInToDetailDto, passing the
 * version's own content, so stored and predefined content take the same path.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;

/// <summary>
/// Maps scripts and their versions to the DTOs the scripts API returns. The list projections are
/// expressions, so the database does the mapping; the detail mappings run on loaded entities. A
/// version without a user (built-in scripts) has no CreatedBy, and a missing version maps to null.
/// </summary>
public static class ScriptMappings
{
    /// <summary>
    /// DraftVersion is set to null for every row, so this projection never touches the Versions
    /// collection. A null Description becomes an empty string, and the user name falls back from
    /// FullName to UserName.
    /// </summary>
    public static readonly Expression<Func<Script, ScriptListDto>> MapToListDtoExpression = x => new ScriptListDto
    {
        Id = x.Id,
        Category = new ScriptCategorySimpleDto { Id = x.Category.Id, Name = x.Category.Name, IsDefault = x.Category.IsDefault, Deleted = x.Category.SoftDeleted },
        Name = x.Name,
        Description = x.Description ?? string.Empty,
        Source = x.Source,
        DraftVersion = null!,
        PublishedVersion = x.PublishedVersion == null ? null! : new VersionMetadata
        {
            VersionNumber = x.PublishedVersion.Number,
            CreatedAt = x.PublishedVersion.CreatedDate,
            CreatedBy = x.PublishedVersion.CreatedByUser == null ? null! : new UserDto
            {
                Id = x.PublishedVersion.CreatedByUser.Id,
                Name = x.PublishedVersion.CreatedByUser.FullName ?? x.PublishedVersion.CreatedByUser.UserName,
                Deleted = x.PublishedVersion.CreatedByUser.Deleted
            }
        }
    };

    /// <summary>
    /// Where plus FirstOrDefault is translated with the rest of the projection. A script with no
    /// version in Draft status gets a null DraftVersion. If several versions are drafts, only one
    /// of them is returned.
    /// </summary>
    public static readonly Expression<Func<Script, ScriptListDto>> MapToListDtoWithDraftExpression = x => new ScriptListDto
    {
        Id = x.Id,
        Category = new ScriptCategorySimpleDto { Id = x.Category.Id, Name = x.Category.Name, IsDefault = x.Category.IsDefault, Deleted = x.Category.SoftDeleted },
        Name = x.Name,
        Description = x.Description ?? string.Empty,
        Source = x.Source,
        DraftVersion = x.Versions.Where(v => v.Status == ScriptVersionStatus.Draft)
            .Select(v => new DraftVersionMetadata
            {
                VersionNumber = v.Number,
                Name = v.Name,
                Description = v.Description ?? string.Empty,
                CreatedAt = v.CreatedDate,
                CreatedBy = v.CreatedByUser == null ? null! : new UserDto
                {
                    Id = v.CreatedByUser.Id,
                    Name = v.CreatedByUser.FullName ?? v.CreatedByUser.UserName,
                    Deleted = v.CreatedByUser.Deleted
                }
            })
            .FirstOrDefault()!,
        PublishedVersion = x.PublishedVersion == null ? null! : new VersionMetadata
        {
            VersionNumber = x.PublishedVersion.Number,
            CreatedAt = x.PublishedVersion.CreatedDate,
            CreatedBy = x.PublishedVersion.CreatedByUser == null ? null! : new UserDto
            {
                Id = x.PublishedVersion.CreatedByUser.Id,
                Name = x.PublishedVersion.CreatedByUser.FullName ?? x.PublishedVersion.CreatedByUser.UserName,
                Deleted = x.PublishedVersion.CreatedByUser.Deleted
            }
        }
    };

    /// <summary>
    /// Script carries only its published version, so the caller loads the draft and passes it in;
    /// null gives a null DraftVersion. Description is copied as is here, unlike the list
    /// projections, which coalesce it to empty. Published content comes from the stored version.
    /// ConcurrencyToken takes script.Version, not a version number.
    /// </summary>
    public static ScriptDetailDto MapToDetailDto(this Script script, ScriptVersion? draftVersion) => new()
    {
        Id = script.Id,
        Category = script.Category.MapToSimpleDto(),
        Name = script.Name,
        Description = script.Description,
        Source = script.Source,
        DraftVersion = draftVersion is null ? null! : new DraftVersionDetail
        {
            VersionNumber = draftVersion.Number,
            Name = draftVersion.Name,
            Description = draftVersion.Description ?? string.Empty,
            Content = draftVersion.Content,
            CreatedAt = draftVersion.CreatedDate,
            CreatedBy = draftVersion.CreatedByUser.MapToDto()
        },
        PublishedVersion = script.PublishedVersion is null ? null! : script.PublishedVersion.MapToVersionDetail(script.PublishedVersion.Content),
        ConcurrencyToken = script.Version
    };

    /// <summary>
    /// A built-in script has no draft; its published content comes from the predefined scripts.
    /// </summary>
    public static ScriptDetailDto MapBuiltInToDetailDto(this Script script, string content) => new()
    {
        Id = script.Id,
        Category = script.Category.MapToSimpleDto(),
        Name = script.Name,
        Description = script.Description,
        Source = script.Source,
        DraftVersion = null!,
        PublishedVersion = script.PublishedVersion is null ? null! : script.PublishedVersion.MapToVersionDetail(content),
        ConcurrencyToken = script.Version
    };

    /// <summary>
    /// Passes the version's stored Content as the content argument, so the result matches a
    /// built-in mapping except for where the text comes from.
    /// </summary>
    public static ScriptVersionDetailDto MapToVersionDetailDto(this Script script, ScriptVersion version)
        => script.MapBuiltInToDetailDto(version, version.Content);

    /// <summary>
    /// Name and Description come from the version, not the script, while Source and Category come
    /// from the script. CreatedBy is null when the version has no user.
    /// </summary>
    public static ScriptVersionDetailDto MapBuiltInToDetailDto(this Script script, ScriptVersion version, string content) => new()
    {
        Id = script.Id,
        VersionNumber = version.Number,
        Category = script.Category.MapToSimpleDto(),
        Name = version.Name,
        Description = version.Description,
        Source = script.Source,
        Content = content,
        CreatedBy = version.CreatedByUser.MapToDto(),
        CreatedAt = version.CreatedDate
    };

    /// <summary>
    /// The number falls back in steps. A given version yields its own Number. With no version, a
    /// PublishedVersionNumber of 3 yields 3. With neither, the result is 0.
    /// </summary>
    public static ScriptUpdateResponse MapToUpdateResponse(this Script script, ScriptVersion? version) => new()
    {
        Id = script.Id,
        VersionNumber = version?.Number ?? script.PublishedVersionNumber ?? 0,
        ConcurrencyToken = script.Version
    };

    /// <summary>
    /// Used by both detail mappings; the content argument lets a built-in script supply predefined
    /// text in place of the version's stored Content.
    /// </summary>
    private static VersionDetail MapToVersionDetail(this ScriptVersion version, string content) => new()
    {
        VersionNumber = version.Number,
        Content = content,
        CreatedAt = version.CreatedDate,
        CreatedBy = version.CreatedByUser.MapToDto()
    };

    /// <summary>
    /// Sets the same four fields as the inline category mapping in the list expressions; a field
    /// added here has to be added there as well.
    /// </summary>
    private static ScriptCategorySimpleDto MapToSimpleDto(this Domain.Models.Categories.ScriptCategory category)
        => new() { Id = category.Id, Name = category.Name, IsDefault = category.IsDefault, Deleted = category.SoftDeleted };

    /// <summary>
    /// An extension on a nullable User, so callers can pass CreatedByUser directly; a null user
    /// yields a null DTO.
    /// </summary>
    private static UserDto MapToDto(this User? user)
        => user is null ? null! : new UserDto { Id = user.Id, Name = user.FullName ?? user.UserName, Deleted = user.Deleted };
}
