using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Api;

/// <summary>Sign-in, users, groups, domains, licence, status and configuration through the running app.</summary>
[Collection(nameof(RunningApp))]
public sealed class InteroperabilityApiTests(RunningApp app)
{
    [Fact]
    public async Task SignsInAndServesTheUserTheirGroupsSettingsAndTheRefusedLicence()
    {
        Assert.Equal("local", (await RunningApp.Json(await app.Client.GetAsync("api/domains")))[0]!.ToString());

        var wrong = await app.Client.PostAsJsonAsync("api/authentication", new { login = "admin", password = "nope", domain = "local" });
        Assert.Equal(HttpStatusCode.Forbidden, wrong.StatusCode);
        var signIn = await app.Client.PostAsJsonAsync("api/authentication", new { login = "admin", password = "secret", domain = "local" });
        Assert.Equal(HttpStatusCode.Created, signIn.StatusCode);
        Assert.Equal(RunningApp.Token, (string?)(await RunningApp.Json(signIn))["id"]);

        var me = await RunningApp.Json(await app.Client.GetAsync("api/users/me"));
        Assert.Equal(1, (int)me["id"]!);
        Assert.Equal("Anna Admin", await app.Scalar<string>("""select "FullName" from interoperability."Users" where "Id" = 1"""));

        Assert.Equal(1L, await app.Scalar<long>("""select count(*) from interoperability."UserAllGroups" where "User_Id" = 1 and "UserGroup_Id" = 10"""));

        var put = await app.Client.PutAsJsonAsync("api/users/me/settings/theme", new { value = "dark" });
        Assert.True(put.IsSuccessStatusCode, await put.Content.ReadAsStringAsync());
        Assert.Equal("dark", await app.Scalar<string>("""select "Value" from interoperability."UserSettings" where "UserId" = 1 and "Key" = 'theme'"""));
        Assert.Contains("dark", await app.Client.GetStringAsync("api/users/me/settings/theme"));

        var licence = await app.Client.GetAsync("api/license");
        Assert.Equal(HttpStatusCode.OK, licence.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await app.Client.GetAsync("api/status")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await app.Client.GetAsync("api/users/me/configuration")).StatusCode);
    }
}
