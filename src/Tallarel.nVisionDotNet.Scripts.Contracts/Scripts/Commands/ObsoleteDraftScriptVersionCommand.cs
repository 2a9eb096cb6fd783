using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

/// <summary>
/// Represents a command to obsolete a draft script version.
/// </summary>
/// <param name="Id">The unique identifier of the script.</param>
/// <param name="VersionNumber">The version number of the script version.</param>
public record ObsoleteDraftScriptVersionCommand(Guid Id, int VersionNumber) : ICommand;
