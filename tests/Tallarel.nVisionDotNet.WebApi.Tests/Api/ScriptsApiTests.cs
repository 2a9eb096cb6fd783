/*
 * Exercises the scripts module through the running app: create a category, create a script, run
 * the script's draft on a device, then read the resulting execution singly and in the filtered
 * list. Each step is checked both in the API answer and in the script schema's tables.
 */
using System.Net;
using System.Net.Http.Json;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Api;

/// <summary>Script categories, scripts and their versions, runs on devices and executions through the running app.</summary>
[Collection(nameof(RunningApp))]
public sealed class ScriptsApiTests(RunningApp app)
{
    [Fact]
    public async Task CreatesACategoryAndAScriptRunsItsDraftOnADeviceAndShowsTheExecution()
    {
        var category = await app.Client.PostAsJsonAsync("api/script-categories", new { name = "Maintenance" });
        Assert.Equal(HttpStatusCode.Created, category.StatusCode);
        var categoryId = Guid.Parse(((string?)await RunningApp.Json(category))!);
        Assert.Equal("Maintenance", await app.Scalar<string>("""select "Name" from script."ScriptCategories" where "Id" = $1""", categoryId));

        // Category names are unique, so a second post with the same name gets 409.
        var duplicate = await app.Client.PostAsJsonAsync("api/script-categories", new { name = "Maintenance" });
        Assert.Equal(HttpStatusCode.Conflict, duplicate.StatusCode);

        var created = await app.Client.PostAsJsonAsync("api/scripts", new { categoryId, name = "Clean temp", content = "Remove-Item $env:TEMP\\* -Recurse", description = "Frees disk space" });
        Assert.Equal(HttpStatusCode.Created, created.StatusCode);
        var script = await RunningApp.Json(created);
        var scriptId = Guid.Parse((string)script["id"]!);
        Assert.Equal("Clean temp", await app.Scalar<string>("""select "Name" from script."Scripts" where "Id" = $1""", scriptId));
        // A new script gets its first version numbered 1 at creation, and that version is the
        // draft the run uses.
        Assert.Equal(1, await app.Scalar<int>("""select "Number" from script."ScriptVersions" where "OwnerScriptId" = $1""", scriptId));
        Assert.Contains("Clean temp", await app.Client.GetStringAsync($"api/scripts/{scriptId}"));

        // The run must send the concurrencyToken returned when the script was created; the
        // script's current token is what the request is checked against.
        var run = await app.Client.PostAsJsonAsync($"api/scripts/{scriptId}/run-on-devices/1", new { deviceIds = new[] { 200 }, concurrencyToken = (uint)script["concurrencyToken"]! });
        Assert.Equal(HttpStatusCode.OK, run.StatusCode);
        // The answer lists one execution per requested device, so the first item belongs to device
        // 200.
        var executionId = Guid.Parse((string)(await RunningApp.Json(run))["items"]![0]!["id"]!);
        Assert.Equal(200, await app.Scalar<int>("""select "DeviceId" from script."ScriptExecutionResults" where "Id" = $1""", executionId));

        var execution = await app.Client.GetAsync($"api/script-executions/{executionId}");
        Assert.Equal(HttpStatusCode.OK, execution.StatusCode);
        Assert.Equal("Anna Admin", (string?)(await RunningApp.Json(execution))["scriptVersion"]!["createdBy"]!["name"]);
        var missing = await app.Client.GetAsync($"api/script-executions/{Guid.NewGuid()}");
        // An unknown id answers 404 together with the module's error code in the body.
        Assert.Equal((HttpStatusCode.NotFound, nameof(ErrorCode.ScriptExecutionNotFound)), (missing.StatusCode, (string?)(await RunningApp.Json(missing))["code"]));
        // The list is filtered to this script and sorted newest first, so the execution just made
        // comes first.
        var listed = (await RunningApp.Json(await app.Client.GetAsync($"api/script-executions?filter.scriptId={scriptId}&order.createdDate=Desc")))["items"]![0]!;
        Assert.Equal((executionId.ToString(), scriptId.ToString(), "Clean temp"), ((string?)listed["id"], (string?)listed["script"]!["id"], (string?)listed["script"]!["name"]));
    }
}
