/*
 * Runs ad hoc script content on devices by first wrapping it in a new one-time script. Handle
 * creates that script and its version in the hidden one-time category, using the name from the
 * predefined script service, and adds the script to the repository. RunAsync then records one
 * execution per device and queues an ExecuteScriptOnDeviceAsyncCommand for each, not flagged as a
 * test. The response lists one item per device under a fresh group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands.Run;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands.Run;

/// <summary>
/// Handler for <see cref="RunOneTimeScriptOnDeviceCommand"/> command.
/// </summary>
public sealed class RunOneTimeScriptOnDeviceCommandHandler : ICommandHandler<RunOneTimeScriptOnDeviceCommand, ScriptExecutionGroupResponse>
{
    private readonly IScriptRepository repository;
    private readonly IScriptCategoryRepository categoryRepository;
    private readonly ICommandScheduler commandScheduler;
    private readonly IPredefinedScriptService predefinedScriptService;
    private readonly CallContext callContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunOneTimeScriptOnDeviceCommandHandler"/> class.
    /// </summary>
    public RunOneTimeScriptOnDeviceCommandHandler(
        IScriptRepository repository,
        IScriptCategoryRepository categoryRepository,
        ICommandScheduler commandScheduler,
        IPredefinedScriptService predefinedScriptService,
        CallContext callContext)
    {
        this.repository = repository;
        this.categoryRepository = categoryRepository;
        this.commandScheduler = commandScheduler;
        this.predefinedScriptService = predefinedScriptService;
        this.callContext = callContext;
    }

    /// <inheritdoc />
    public async Task<ScriptExecutionGroupResponse> Handle(
        RunOneTimeScriptOnDeviceCommand request,
        CancellationToken cancellationToken)
    {
        // The new script and its single version are created together from request.Content. The
        // category, name and user id are each looked up for this call, and the final argument is
        // null.
        var (script, version) = Domain.Models.Script.CreateOneTimeScript(
            await this.categoryRepository.GetOneTimeScriptsHiddenCategoryAsync(cancellationToken),
            this.predefinedScriptService.GetOnetimeScriptName(),
            request.Content,
            this.callContext.GetUserId(),
            null);

        // The script is added before any execution is created on it, so the executions RunAsync
        // records are made on the newly added script.
        await this.repository.AddAsync(script, cancellationToken);

        // A fresh group id ties together every execution created by this call.
        var groupId = Guid.NewGuid();
        var executions = await this.RunAsync(groupId, script, version, request, cancellationToken);

        // Each item reports its execution as just queued (Pending); the actual outcome on the
        // device is tracked through the execution record.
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
    /// Loops over DeviceIds in request order. For [a, b] it creates two executions sharing groupId
    /// and one UTC timestamp and schedules two commands. An empty array schedules nothing and
    /// returns an empty list.
    /// </summary>
    private async Task<IList<ScriptExecutionResult>> RunAsync(Guid groupId, Domain.Models.Script script, Domain.Models.Versions.ScriptVersion scriptVersion, RunOneTimeScriptOnDeviceCommand request, CancellationToken cancellationToken)
    {
        var userId = this.callContext.UserId;
        var now = DateTime.UtcNow;

        var executionResults = new List<ScriptExecutionResult>(request.DeviceIds.Length);
        foreach (var deviceId in request.DeviceIds)
        {
            // Passes the version returned by CreateOneTimeScript, and false as the final flag to
            // match TestExecution = false below.
            var executionResult = script.RunOnDevice(deviceId, userId, now, scriptVersion, groupId, false);

            // Each command carries the new execution's id, the device and the caller's session
            // token. A failed ScheduleAsync stops the loop, so devices after it get no execution
            // or command.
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
