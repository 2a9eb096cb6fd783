using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;

/// <summary>
/// Represents a query for retrieving a detailed information about a script by its unique identifier.
/// </summary>
/// <param name="Id">The GUID of the script to retrieve.</param>
public record GetScriptByIdQuery(Guid Id) : IQuery<ScriptDetailDto>;
