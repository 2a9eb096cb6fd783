/*
 * Command carrying only the Guid of the script to delete.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

public record DeleteScriptCommand(Guid Id) : ICommand;
