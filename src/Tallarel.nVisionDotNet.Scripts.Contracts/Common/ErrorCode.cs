/*
 * Lists the Scripts module's error codes as an enum with no explicit values, so
 * CategoryNameAlreadyExists is 0 and ScriptPublishedVersionNotFound is 21.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Common;

/// <summary>
/// Values follow declaration order, so appending new codes keeps existing numbers stable.
/// </summary>
public enum ErrorCode
{
    CategoryNameAlreadyExists,
    CategoryNotFound,
    CannotUnsetDefaultCategory,
    CannotDeleteDefaultCategory,
    CannotDeleteCategoryWithActiveScripts,
    /// <summary>
    /// Inserting a member above this line shifts every later number; ScriptNotFound would move from
    /// 5 to 6.
    /// </summary>
    ScriptNotFound,
    ScriptVersionNotFound,
    ScriptHasNoPublishedVersion,
    ScriptVersionNotDraft,
    ConcurrencyConflict,
    ScriptExecutionNotFound,
    ScriptExecutionFinish,
    CategoryAlreadyExists,
    CategoryHasActiveScripts,
    CannotUnsetDefaultFlagOnDefaultCategory,
    Conflict,
    NotFound,
    /// <summary>
    /// This is a separate value (17) from ScriptVersionNotDraft (8).
    /// </summary>
    ScriptVersionIsNotDraft,
    ScriptVersionConflict,
    ScriptConcurrencyToken,
    ScriptNotDraft,
    ScriptPublishedVersionNotFound,
}
