/*
 * Command over several script ids with an optional category id, declaring no result type.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

public record UpdateScriptsCommand : ICommand
{
    public required Guid[] Ids { get; init; }
    public Guid? CategoryId { get; init; }
}
