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

        var device = (await RunningApp.Json(await app.Client.GetAsync("v1/devices?offset=0&limit=10")))["items"]![0]!;
        Assert.Equal(200, (int)device["id"]!);
        Assert.Equal("Headquarters", (string?)device["department"]!["name"]);

        var added = await app.Client.PostAsJsonAsync("api/departments", new { name = "Warehouse" });
        Assert.True(added.IsSuccessStatusCode, await added.Content.ReadAsStringAsync());
        var warehouse = await app.Until("""select "Id" from interoperability."Departments" where "Name" = 'Warehouse'""", (int?)101);
        Assert.Contains("Warehouse", await app.Client.GetStringAsync("api/departments"));
        Assert.Contains("Warehouse", await app.Client.GetStringAsync("v1/departments?offset=0&limit=10"));

        var moved = await app.Client.PutAsJsonAsync("api/devices/department", new { deviceIds = new[] { 200, 999 }, departmentId = warehouse });
        var result = await RunningApp.Json(moved);
        Assert.Equal(1, (int)result["successCount"]!);
        Assert.Equal(999, (int)result["failureDeviceIds"]![0]!);
        await app.Until("""select "Department_Id" from interoperability."Devices" where "Id" = 200""", warehouse);
        Assert.Equal("Warehouse", (string?)(await RunningApp.Json(await app.Client.GetAsync("v1/devices/200")))["department"]!["name"]);

        var invalid = await app.Client.PutAsJsonAsync("api/devices/department", new { deviceIds = new[] { 200, 200 }, departmentId = 0 });
        Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);

        var renamed = await app.Client.PutAsJsonAsync("api/departments", new { id = warehouse, name = "Stores" });
        Assert.True(renamed.IsSuccessStatusCode, await renamed.Content.ReadAsStringAsync());
        await app.Until("""select "Name" from interoperability."Departments" where "Id" = $1""", "Stores", warehouse!);
        var deleted = await app.Client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/departments") { Content = JsonContent.Create(new { id = warehouse }) });
        Assert.True(deleted.IsSuccessStatusCode, await deleted.Content.ReadAsStringAsync());
        await app.Until("""select "Deleted" from interoperability."Departments" where "Id" = $1""", true, warehouse!);
    }
}
