/*
 * Asks for one script execution by its Guid, typed to yield a ScriptExecutionDto.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public record GetScriptExecutionByIdQuery(Guid Id) : IQuery<ScriptExecutionDto>;
