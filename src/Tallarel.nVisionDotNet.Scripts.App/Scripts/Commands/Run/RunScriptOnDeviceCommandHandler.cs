/*
 * Runs the published version of an existing script on a set of devices. Handle loads the script
 * with its published version and refuses a missing script or one without a PublishedVersionNumber.
 * RunAsync then records one execution per device and queues an ExecuteScriptOnDeviceAsyncCommand
 * for each, not as a test. The response reports the whole group as Pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

/// <summary>
/// Handler for <see cref="RunScriptOnDeviceCommand"/> command.
/// </summary>
public sealed class RunScriptOnDeviceCommandHandler : ICommandHandler<RunScriptOnDeviceCommand, ScriptExecutionGroupResponse>
{
    private readonly IScriptRepository repository;
    private readonly ICommandScheduler commandScheduler;
    private readonly CallContext callContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunScriptOnDeviceCommandHandler"/> class.
    /// </summary>
    public RunScriptOnDeviceCommandHandler(
        IScriptRepository repository,
        ICommandScheduler commandScheduler,
        CallContext callContext)
    {
        this.repository = repository;
        this.commandScheduler = commandScheduler;
        this.callContext = callContext;
    }

    /// <inheritdoc />
    public async Task<ScriptExecutionGroupResponse> Handle(
        RunScriptOnDeviceCommand request,
        CancellationToken cancellationToken)
    {
        // The include fills the PublishedVersion navigation on the loaded script. RunOnDevice
        // below gets no version argument, only the script.
        var script = await this.repository.GetByIdAsync(request.Id, [new IncludeSingle<Domain.Models.Script, ScriptVersion>(s => s.PublishedVersion)], cancellationToken);
        if (script is null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptNotFound, $"Script with id {request.Id} was not found.");
        }

        // The check is on PublishedVersionNumber, so a script that exists but has no published
        // version number ends in a conflict rather than a not-found error.
        if (script.PublishedVersionNumber is null)
        {
            throw new ConflictException<ErrorCode>(ErrorCode.ScriptPublishedVersionNotFound, $"Script with id {request.Id} does not have a published version.");
        }

        // One new group id is shared by every execution created in this call and returned as
        // ExecutionGroupId.
        var groupId = Guid.NewGuid();
        var executions = await this.RunAsync(groupId, script, request, cancellationToken);

        return new ScriptExecutionGroupResponse
        {
            ExecutionGroupId = groupId,
            Status = ScriptExecutionGroupStatus.Pending,
            Items = executions.Select(x => new ScriptExecutionGroupResponseItem
            {
                Id = x.Id,
                Status = x.Status,
            }).ToList(),
        };
    }

    /// <summary>
    /// Iterates DeviceIds in order. With three device ids it returns three executions sharing
    /// groupId and one UTC timestamp. If the array is empty, it schedules nothing and returns an
    /// empty list.
    /// </summary>
    private async Task<IList<ScriptExecutionResult>> RunAsync(Guid groupId, Domain.Models.Script script, RunScriptOnDeviceCommand request, CancellationToken cancellationToken)
    {
        var userId = this.callContext.UserId;
        var now = DateTime.UtcNow;

        var executionResults = new List<ScriptExecutionResult>(request.DeviceIds.Length);
        foreach (var deviceId in request.DeviceIds)
        {
            // This overload takes no version and no test flag, unlike the draft and one-time
            // handlers.
            var executionResult = script.RunOnDevice(deviceId, userId, now, groupId);

            // The command holds only the execution id, device id and session token, with
            // TestExecution false. Scheduling is awaited per device, so a failure stops the loop
            // partway.
            await this.commandScheduler.ScheduleAsync(new ExecuteScriptOnDeviceAsyncCommand
            {
                DeviceId = deviceId,
                SessionToken = this.callContext.GetSessionToken(),
                ExecutionResultId = executionResult.Id,
                TestExecution = false,
            });

            executionResults.Add(executionResult);
        }

        return executionResults;
    }
}
