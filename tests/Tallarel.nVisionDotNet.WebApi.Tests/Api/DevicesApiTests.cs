/*
 * Exercises the devices, departments and maps endpoints against the shared RunningApp, whose
 * client is signed in as the sample administrator. Each test checks the HTTP answer and, where the
 * app writes data, either polls the database with Until until the change shows or reads it at once
 * with Scalar. The tests share one database, so changes made here, such as moving device 200 or
 * deleting 201, stay in place for the other tests.
 */
using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Api;

/// <summary>Devices, departments and maps through the running app.</summary>
[Collection(nameof(RunningApp))]
public sealed class DevicesApiTests(RunningApp app)
{
    [Fact]
    public async Task ServesTheMapTreeAndDevicesAndKeepsDepartmentsAndMovesInStepWithTheServer()
    {
        Assert.Equal("Main map", (string?)(await RunningApp.Json(await app.Client.GetAsync("api/maps/map-tree")))["nodes"]![0]!["name"]);

        // The first page of up to ten devices starts with device 200 in Headquarters.
        var device = (await RunningApp.Json(await app.Client.GetAsync("v1/devices?offset=0&limit=10")))["items"]![0]!;
        Assert.Equal(200, (int)device["id"]!);
        Assert.Equal("Headquarters", (string?)device["department"]!["name"]);

        var added = await app.Client.PostAsJsonAsync("api/departments", new { name = "Warehouse" });
        Assert.True(added.IsSuccessStatusCode, await added.Content.ReadAsStringAsync());
        // Until returns the expected value once the row appears, so warehouse holds 101, the id
        // every later step uses.
        var warehouse = await app.Until("""select "Id" from interoperability."Departments" where "Name" = 'Warehouse'""", (int?)101);
        Assert.Contains("Warehouse", await app.Client.GetStringAsync("api/departments"));
        Assert.Contains("Warehouse", await app.Client.GetStringAsync("v1/departments?offset=0&limit=10"));

        // Only device 200 moves and counts as a success; 999 fails and comes back in
        // failureDeviceIds.
        var moved = await app.Client.PutAsJsonAsync("api/devices/department", new { deviceIds = new[] { 200, 999 }, departmentId = warehouse });
        var result = await RunningApp.Json(moved);
        Assert.Equal(1, (int)result["successCount"]!);
        Assert.Equal(999, (int)result["failureDeviceIds"]![0]!);
        await app.Until("""select "Department_Id" from interoperability."Devices" where "Id" = 200""", warehouse);
        Assert.Equal("Warehouse", (string?)(await RunningApp.Json(await app.Client.GetAsync("v1/devices/200")))["department"]!["name"]);

        // Naming the same device twice with department 0 is refused with 400 Bad Request.
        var invalid = await app.Client.PutAsJsonAsync("api/devices/department", new { deviceIds = new[] { 200, 200 }, departmentId = 0 });
        Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);

        var renamed = await app.Client.PutAsJsonAsync("api/departments", new { id = warehouse, name = "Stores" });
        Assert.True(renamed.IsSuccessStatusCode, await renamed.Content.ReadAsStringAsync());
        // $1 binds the first extra argument, warehouse, as a positional Npgsql parameter.
        await app.Until("""select "Name" from interoperability."Departments" where "Id" = $1""", "Stores", warehouse!);
        // HttpClient's DeleteAsync takes no body, so the request carrying the id as JSON is built
        // by hand.
        var deleted = await app.Client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/departments") { Content = JsonContent.Create(new { id = warehouse }) });
        Assert.True(deleted.IsSuccessStatusCode, await deleted.Content.ReadAsStringAsync());
        // The department row stays in the table and is flagged Deleted.
        await app.Until("""select "Deleted" from interoperability."Departments" where "Id" = $1""", true, warehouse!);
    }

    [Fact]
    public async Task ListsTheSessionUsersDevicesAndAMapsDevicesWithTheirAgentsState()
    {
        var all = (await RunningApp.Json(await app.Client.GetAsync("api/devices/all-devices")))["list"]!.AsArray();
        var device = all.Single(x => (int)x!["id"]! == 200)!;
        // Compares dns, state, agent state, first logged-in user and first map of device 200 as
        // one tuple.
        Assert.Equal(("ws-01.local", "Ok", "AgentConnected", "Anna Admin", 1), ((string?)device["dns"], (string?)device["state"], (string?)device["agentState"], (string?)device["loggedUsers"]![0]!["fullName"], (int)device["mapIdList"]![0]!));
        var endUser = (string)(await RunningApp.Json(await app.Client.PostAsJsonAsync("api/authentication", new { login = "eve", password = "secret", domain = "local" })))["id"]!;
        // This request carries eve's session in its own Authorization header, so the list returned
        // is the end user's, which is empty.
        var endUsersDevices = new HttpRequestMessage(HttpMethod.Get, "api/devices/all-devices") { Headers = { Authorization = new("Bearer", endUser) } };
        Assert.Empty((await RunningApp.Json(await app.Client.SendAsync(endUsersDevices)))["list"]!.AsArray());

        var onMap = (await RunningApp.Json(await app.Client.GetAsync("api/devices/map-devices?mapId=1")))["list"]!.AsArray();
        // Map 1 holds device 200 alone.
        Assert.Equal([200], onMap.Select(x => (int)x!["id"]!));
    }

    [Fact]
    public async Task ReadsADevicesPerformanceSinceThePreviousCounters()
    {
        // The earlier CPU counters are passed as dotted query keys under PreviousCpuPerformance.
        var performance = await RunningApp.Json(await app.Client.GetAsync("api/devices/basic-performance?DeviceId=200&PreviousCpuPerformance.TotalTime=600000&PreviousCpuPerformance.UsedTime=200000"));
        Assert.Equal(12, (int)performance["cpuUsagePercent"]!);
        Assert.Equal(1000000, (long)performance["cpuPerformance"]!["totalTime"]!);
        Assert.Equal(("Intel Core i5-8500", 6144, "C:"), ((string?)performance["cpuName"], (int)performance["memoryAvailableMb"]!, (string?)performance["storageVolumes"]![0]!["label"]));
    }

    [Fact]
    public async Task ShutsDownAndRestartsTheDevicesTheServerHoldsAndDeletesOne()
    {
        var shutdown = await RunningApp.Json(await app.Client.PostAsJsonAsync("api/devices/shutdown", new { deviceIds = new[] { 200 } }));
        Assert.Equal((1, 0), ((int)shutdown["successCount"]!, (int)shutdown["failureCount"]!));
        var restart = await RunningApp.Json(await app.Client.PostAsJsonAsync("api/devices/restart", new { deviceIds = new[] { 200, 999 } }));
        // Restart succeeds for 200 and reports 999 as the failed id.
        Assert.Equal((1, 999), ((int)restart["successCount"]!, (int)restart["failureDeviceIds"]![0]!));

        var delete = new HttpRequestMessage(HttpMethod.Delete, "api/devices") { Content = JsonContent.Create(new { deviceIds = new[] { 201 } }) };
        Assert.Equal(1, (int)(await RunningApp.Json(await app.Client.SendAsync(delete)))["successCount"]!);
        // The hosts row is already gone when the delete answers, so it is read once; the
        // interoperability row is only flagged Deleted and is polled.
        Assert.Equal(0L, await app.Scalar<long>("select count(*) from public.hosts where id = 201"));
        await app.Until("""select "Deleted" from interoperability."Devices" where "Id" = 201""", true);
    }

    /// <summary>
    /// Polls until the FixedAssets table lists the assets as Name:SerialNumber pairs, comma-joined
    /// in Id order.
    /// </summary>
    [Fact]
    public async Task TheFixedAssetRefreshStoresTheServersAssets()
        => await app.Until("""select string_agg("Name" || ':' || "SerialNumber", ',' order by "Id") from fixedasset."FixedAssets" """, "Projector:SN-300,Spare monitor:SN-301");
}
