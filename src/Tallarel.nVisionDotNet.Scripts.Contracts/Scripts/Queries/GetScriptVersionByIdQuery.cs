using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;

/// <summary>
/// Represents a query for retrieving a detailed information about a script version.
/// </summary>
/// <param name="Id">The unique identifier of the script.</param>
/// <param name="VersionNumber">The version number of the script.</param>
public record GetScriptVersionByIdQuery(Guid Id, int VersionNumber) : IQuery<ScriptVersionDetailDto>;
