/*
 * Immutable records describing a named set of predefined scripts keyed by a seed id; each entry
 * pins a script's built-in GUID, version, status, authorship and source, and Closed defaults to
 * true.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts.Models;

public record PredefinedScriptSeed(string SeedId, PredefinedScriptSeedScriptModel[] Scripts, bool Closed = true);

public record PredefinedScriptSeedScriptModel(
    string Id,
    Guid BuiltInGuid,
    int Version,
    string Category,
    ScriptVersionStatus Status,
    bool Deleted,
    string Author,
    ScriptSource Source);
