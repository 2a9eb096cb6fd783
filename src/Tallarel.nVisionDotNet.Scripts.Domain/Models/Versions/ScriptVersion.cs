using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using System.Security.Cryptography;
using System.Text;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

public class ScriptVersion : IEntity, ICreationAudited, IVersionedEntity
{
    public ScriptVersion(Script script, string name, string? description, string content, int? createdBy, DateTime? createdDate = null)
    {
        OwnerScript = script;
        OwnerScriptId = script.Id;

        // Taking the number from the owner's counter keeps numbers unique per script; the owner is
        // changed as a side effect.
        Number = ++script.VersionSequence;
        Name = name;
        Description = description;
        Content = content;
        ContentHash = ComputeHash(content);
        CreatedBy = createdBy;
        Status = ScriptVersionStatus.Draft;
        CreatedDate = createdDate ?? DateTime.UtcNow;
    }

    /// <summary>
    /// Parameterless constructor leaves all fields unset, for materialisation.
    /// </summary>
    public ScriptVersion()
    {
    }

    public Guid OwnerScriptId { get; private set; }

    public int Number { get; private set; }         // Version number within the script

    public string Name { get; private set; }

    public string? Description { get; private set; }

    public string Content { get; private set; }                 // The actual script code or configuration

    public string ContentHash { get; private set; }             // Hash of the Content for integrity checks

    public int? CreatedBy { get; private set; }                 // User who created this version, null for built-in

    public int? PublishedBy { get; private set; }               // User who published this version, null if not published yet

    public ScriptVersionStatus Status { get; private set; }     // Draft / Published / Obsolete

    /// <summary>
    /// Once the version is used in one execution it's frozen, and cannot be changed.
    /// </summary>
    public bool Frozen { get; private set; }

    public DateTime CreatedDate { get; private set; }

    public DateTime? PublishedDate { get; private set; }        // When this version was made current

    public DateTime? UpdatedDate { get; private set; }
    public uint Version { get; private set; }
    public Script OwnerScript { get; private set; }
    public Interoperability.User? CreatedByUser { get; private set; }
    public Interoperability.User? PublishedByUser { get; private set; }

    /// <summary>
    /// Published or Obsolete versions keep their status; only a Draft becomes Obsolete, which also
    /// freezes it.
    /// </summary>
    public void TouchAndMarkAsObsoleteIfDraft(DateTime updatedDate)
    {
        UpdatedDate = updatedDate;

        if (Status == ScriptVersionStatus.Draft)
            MarkAsObsolete();
    }

    /// <summary>
    /// The setters do not check Frozen; callers decide whether a version may still change.
    /// </summary>
    internal void SetName(string name, DateTime updatedDate)
    {
        UpdatedDate = updatedDate;
        Name = name;
    }

    internal void SetDescription(string description, DateTime updatedDate)
    {
        UpdatedDate = updatedDate;
        Description = description;
    }

    internal void SetContent(string content, DateTime updatedDate)
    {
        UpdatedDate = updatedDate;
        Content = content;
        // The hash is recomputed with every content change so it always matches Content.
        ContentHash = ComputeHash(content);
    }

    internal void MarkAsPublished(int? publishedByUserId, DateTime publishedDate)
    {
        Status = ScriptVersionStatus.Published;
        PublishedBy = publishedByUserId;
        PublishedDate = publishedDate;
        // Lock the version to prevent changes, since it's now published and used as the current version
        Frozen = true;
    }

    /// <summary>
    /// Overload that leaves PublishedBy as it was.
    /// </summary>
    internal void MarkAsPublished(DateTime publishedDate)
    {
        Status = ScriptVersionStatus.Published;
        PublishedDate = publishedDate;
        // Lock the version to prevent changes, since it's now published and used as the current version
        Frozen = true;
    }

    public void MarkAsObsolete()
    {
        Status = ScriptVersionStatus.Obsolete;
        // Obsolete versions are frozen so any later edit goes into a new version.
        Frozen = true;
    }

    /// <summary>
    /// Only the status changes; Frozen stays as it was.
    /// </summary>
    public void MarkAsDraft()
    {
        Status = ScriptVersionStatus.Draft;
    }

    public void Freeze()
    {
        Frozen = true;
    }

    /// <summary>
    /// Freezing makes later edits through Update create a new version instead of altering the
    /// bundled one.
    /// </summary>
    public void SetBuiltinVersionNumber(int versionNumber)
    {
        Number = versionNumber;
        Frozen = true;
    }

    private static string ComputeHash(string content)
    {
        // SHA-256 of the UTF-8 bytes as 64 lowercase hex characters, so equal content always gives
        // equal hashes.
        var bytes = SHA256.HashData(Encoding.UTF8.GetBytes(content));

        return Convert.ToHexString(bytes).ToLowerInvariant();
    }
}
