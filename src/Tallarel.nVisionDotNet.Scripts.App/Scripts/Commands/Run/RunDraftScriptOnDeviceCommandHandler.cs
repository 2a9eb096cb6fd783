/*
 * Runs a stored script's draft version on a set of devices as a test execution. Handle loads the
 * script and the requested version, then checks them in turn: either may be missing, the version
 * may sit under another script, the caller's concurrency token may differ from the script's
 * Version, or the version may be published. RunAsync then records one execution per device and
 * queues a matching ExecuteScriptOnDeviceAsyncCommand. The keyed "Scripts" unit of work saves
 * once, after every device has been queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

/// <summary>
/// Handler for <see cref="RunDraftScriptOnDeviceCommand"/> command.
/// </summary>
public sealed class RunDraftScriptOnDeviceCommandHandler : ICommandHandler<RunDraftScriptOnDeviceCommand, ScriptDraftExecutionGroupResponse>
{
    private readonly IScriptRepository repository;
    private readonly ICommandScheduler commandScheduler;
    private readonly IUnitOfWork unitOfWork;
    private readonly CallContext callContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunDraftScriptOnDeviceCommandHandler"/> class.
    /// </summary>
    public RunDraftScriptOnDeviceCommandHandler(IScriptRepository repository, ICommandScheduler commandScheduler, [FromKeyedServices("Scripts")] IUnitOfWork unitOfWork, CallContext callContext)
    {
        this.repository = repository;
        this.commandScheduler = commandScheduler;
        this.unitOfWork = unitOfWork;
        this.callContext = callContext;
    }

    /// <inheritdoc />
    public async Task<ScriptDraftExecutionGroupResponse> Handle(
        RunDraftScriptOnDeviceCommand request,
        CancellationToken cancellationToken)
    {
        var script = await this.repository.GetByIdAsync(request.Id, cancellationToken);
        if (script is null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptNotFound, $"Script with id {request.Id} was not found.");
        }

        var version = await this.repository.GetVersionAsync(request.Id, request.VersionNumber, cancellationToken);
        // The version is fetched by script id and number, yet its OwnerScriptId is still compared
        // with request.Id. A version that belongs to another script is reported as not found, the
        // same as a null one.
        if (version is null || version.OwnerScriptId != request.Id)
        {
            throw new NotFoundException<ErrorCode>(request.VersionNumber, ErrorCode.ScriptVersionNotFound, $"Script version with number {request.VersionNumber} was not found.");
        }

        // The caller must send the Version it last saw. Any difference, such as 4 sent against 5
        // stored, ends the call with a conflict before anything runs.
        if (script.Version != request.ConcurrencyToken)
        {
            throw new ConflictException<ErrorCode>(
                ErrorCode.ScriptConcurrencyToken,
                $"Concurrency token mismatch. Provided: {request.ConcurrencyToken}, Actual: {script.Version}");
        }

        // Only the Published status is refused, so any other status is treated as a draft and may
        // be run.
        if (version.Status == ScriptVersionStatus.Published)
        {
            throw new ConflictException<ErrorCode>(ErrorCode.ScriptNotDraft, $"Script version with number {request.VersionNumber} is not a draft.");
        }

        var groupId = Guid.NewGuid();
        var executions = await this.RunAsync(groupId, script, version, request, cancellationToken);

        // One save after the loop persists what RunOnDevice changed for all devices together. An
        // exception thrown before this line leaves nothing saved through this unit of work.
        await this.unitOfWork.SaveChangesAsync(cancellationToken);

        // ConcurrencyToken is read from script.Version after the save has completed.
        return new ScriptDraftExecutionGroupResponse
        {
            ExecutionGroupId = groupId,
            Status = ScriptExecutionGroupStatus.Pending,
            Items = executions.Select(x => new ScriptExecutionGroupResponseItem
            {
                Id = x.Id,
                Status = x.Status,
            }).ToList(),

            ConcurrencyToken = script.Version,
        };
    }

    /// <summary>
    /// Works through DeviceIds in request order. With [a, b, c] it returns three executions that
    /// share groupId and one UTC timestamp. With an empty array it returns an empty list.
    /// </summary>
    private async Task<IList<ScriptExecutionResult>> RunAsync(Guid groupId, Domain.Models.Script script, ScriptVersion scriptVersion, RunDraftScriptOnDeviceCommand request, CancellationToken cancellationToken)
    {
        var userId = this.callContext.UserId;
        var now = DateTime.UtcNow;

        var executionResults = new List<ScriptExecutionResult>(request.DeviceIds.Length);
        foreach (var deviceId in request.DeviceIds)
        {
            // The final argument is true, as is TestExecution on the command below, while the
            // one-time handler passes false to both.
            var executionResult = script.RunOnDevice(deviceId, userId, now, scriptVersion, groupId, true);

            // Scheduling is awaited device by device, so a failed ScheduleAsync stops the loop and
            // leaves the later devices without an execution or a command.
            await this.commandScheduler.ScheduleAsync(new ExecuteScriptOnDeviceAsyncCommand
            {
                DeviceId = deviceId,
                SessionToken = this.callContext.GetSessionToken(),
                ExecutionResultId = executionResult.Id,
                TestExecution = true,
            });

            executionResults.Add(executionResult);
        }

        return executionResults;
    }
}
