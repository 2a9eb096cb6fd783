using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

/// <summary>
/// Represents a command to publish a specific version of a script.
/// </summary>
/// <param name="Id">The unique identifier of the script.</param>
/// <param name="VersionNumber">The version number of the script to be published.</param>
/// <param name="ConcurrencyToken">The concurrency token to ensure the script being published is the expected version.</param>
public record PublishScriptVersionCommand(Guid Id, int VersionNumber, uint ConcurrencyToken) : ICommand;
