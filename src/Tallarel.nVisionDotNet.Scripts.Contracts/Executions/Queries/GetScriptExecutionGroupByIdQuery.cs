/*
 * Asks for one script execution group by its Guid, typed to yield a ScriptExecutionGroupDto.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public record GetScriptExecutionGroupByIdQuery(Guid Id) : IQuery<ScriptExecutionGroupDto>;
