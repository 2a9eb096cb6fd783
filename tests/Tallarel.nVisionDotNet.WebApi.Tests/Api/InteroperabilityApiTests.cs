/*
 * Covers sign-in and sign-out, the signed-in user with their groups and settings, domains,
 * licence, status, configuration, the API document, and the password and activation flows, all
 * against the shared RunningApp. Most checks pair an HTTP answer with a direct query on the app's
 * database. Because the collection shares one database and the client's admin session, the
 * password test puts the admin's password back.
 */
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
        // A wrong password is refused with 403 Forbidden.
        Assert.Equal(HttpStatusCode.Forbidden, wrong.StatusCode);
        var signIn = await app.Client.PostAsJsonAsync("api/authentication", new { login = "admin", password = "secret", domain = "local" });
        Assert.Equal(HttpStatusCode.Created, signIn.StatusCode);
        // The new session's id is its token, which the next query maps back to user 1.
        var session = (string)(await RunningApp.Json(signIn))["id"]!;
        Assert.Equal(1, await app.Scalar<int>("select public.get_session_user_id($1)", session));
        // Sign-out names the session in the path and sends the same token as bearer.
        var signOut = new HttpRequestMessage(HttpMethod.Delete, $"api/authentication/{session}") { Headers = { Authorization = new("Bearer", session) } };
        Assert.Equal(HttpStatusCode.NoContent, (await app.Client.SendAsync(signOut)).StatusCode);
        Assert.Equal(0L, await app.Scalar<long>("select count(*) from public.sessions where token = $1", session));

        // The client's own admin session from the fixture still works, since only the new session
        // was ended.
        var me = await RunningApp.Json(await app.Client.GetAsync("api/users/me"));
        Assert.Equal(1, (int)me["id"]!);
        Assert.Equal("Anna Admin", await app.Scalar<string>("""select "FullName" from interoperability."Users" where "Id" = 1"""));
        // Three users exist; their UserRoleNv values are read as text in Id order.
        Assert.Equal("2,0,0", await app.Scalar<string>("""select string_agg("UserRoleNv"::text, ',' order by "Id") from interoperability."Users" """));

        Assert.Equal(1L, await app.Scalar<long>("""select count(*) from interoperability."UserAllGroups" where "User_Id" = 1 and "UserGroup_Id" = 10"""));
        // Paging, sort and a case-insensitive name search go in as dotted query keys.
        var groupsResponse = await app.Client.GetAsync("api/user-groups?offset=0&limit=10&order.name=Asc&filter.search.caseSensitive=false&filter.search.fields.name=admin");
        Assert.True(groupsResponse.IsSuccessStatusCode, await groupsResponse.Content.ReadAsStringAsync());
        var groups = await RunningApp.Json(groupsResponse);
        Assert.Equal("Administrators", (string?)groups["items"]![0]!["name"]);
        var endUser = (string)(await RunningApp.Json(await app.Client.PostAsJsonAsync("api/authentication", new { login = "eve", password = "secret", domain = "local" })))["id"]!;
        var endUserGroups = new HttpRequestMessage(HttpMethod.Get, "api/user-groups") { Headers = { Authorization = new("Bearer", endUser) } };
        // The end user eve may not list user groups.
        Assert.Equal(HttpStatusCode.Forbidden, (await app.Client.SendAsync(endUserGroups)).StatusCode);

        var put = await app.Client.PutAsJsonAsync("api/users/me/settings/theme", new { value = "dark" });
        Assert.True(put.IsSuccessStatusCode, await put.Content.ReadAsStringAsync());
        // The setting is stored as a row keyed by user id and the key theme.
        Assert.Equal("dark", await app.Scalar<string>("""select "Value" from interoperability."UserSettings" where "UserId" = 1 and "Key" = 'theme'"""));
        Assert.Contains("dark", await app.Client.GetStringAsync("api/users/me/settings/theme"));

        var licence = await app.Client.GetAsync("api/license");
        Assert.Equal(HttpStatusCode.OK, licence.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await app.Client.GetAsync("api/status")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await app.Client.GetAsync("api/users/me/configuration")).StatusCode);
    }

    [Fact]
    public async Task SignsInByTheAuthorizationCodeInAPageAddress()
    {
        // A separate client that neither follows redirects nor keeps cookies, so the redirect's
        // Location and Set-Cookie headers can be read.
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { BaseAddress = app.Client.BaseAddress };
        var page = await browser.GetAsync("hd/tickets?authorization_code=code-admin&tab=2");
        // The redirect drops authorization_code, keeps tab=2 and adds the /nVision prefix.
        Assert.Equal("/nVision/hd/tickets?tab=2", page.Headers.Location?.OriginalString);
        // Takes the value of the cookie's first name=value pair, so "x=abc; path=/" gives abc.
        var session = page.Headers.GetValues("Set-Cookie").Single().Split(';')[0].Split('=')[1];
        Assert.Equal(1, await app.Scalar<int>("select public.get_session_user_id($1)", session));
    }

    [Fact]
    public async Task ServesTheSameApiDocumentWhenItIsFetchedAgain()
    {
        var first = await app.Client.GetStringAsync("swagger/Interoperability/swagger.json");
        // Both fetches must return identical text.
        Assert.Equal(first, await app.Client.GetStringAsync("swagger/Interoperability/swagger.json"));
    }

    [Fact]
    public async Task ChangesTheSignedInUsersPasswordGivenTheCurrentOne()
    {
        var wrong = await app.Client.PostAsJsonAsync("api/users/me/change-password", new { oldPassword = "nope", newPassword = "secret-2" });
        Assert.Equal(HttpStatusCode.Forbidden, wrong.StatusCode);
        // The refusal names InvalidCurrentPassword in its body.
        Assert.Contains("InvalidCurrentPassword", await wrong.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.NoContent, (await app.Client.PostAsJsonAsync("api/users/me/change-password", new { oldPassword = "secret", newPassword = "secret-2" })).StatusCode);
        // Signing in with the new password shows the change took effect.
        Assert.Equal(HttpStatusCode.Created, (await app.Client.PostAsJsonAsync("api/authentication", new { login = "admin", password = "secret-2", domain = "local" })).StatusCode);
        // Puts secret back, since the other tests sign in as admin with it.
        Assert.Equal(HttpStatusCode.NoContent, (await app.Client.PostAsJsonAsync("api/users/me/change-password", new { oldPassword = "secret-2", newPassword = "secret" })).StatusCode);
    }

    [Fact]
    public async Task ClearsAPasswordResetByItsTokenOnce()
    {
        Assert.Equal(HttpStatusCode.NoContent, (await app.Client.PostAsJsonAsync("api/users/clear-password", new { token = "reset-eve" })).StatusCode);
        // The reset token works once; a second use is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await app.Client.PostAsJsonAsync("api/users/clear-password", new { token = "reset-eve" })).StatusCode);
    }

    [Fact]
    public async Task ActivatesTheAccountOfAnActivationToken()
    {
        Assert.Equal(HttpStatusCode.BadRequest, (await app.Client.PostAsJsonAsync("api/users/activate", new { activationToken = "unknown" })).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await app.Client.PostAsJsonAsync("api/users/activate", new { activationToken = "activate-dan" })).StatusCode);
        // The Activated flag of user 3 is polled before dan signs in.
        await app.Until("""select "Activated" from interoperability."Users" where "Id" = 3""", true);
        Assert.Equal(HttpStatusCode.Created, (await app.Client.PostAsJsonAsync("api/authentication", new { login = "dan", password = "secret", domain = "local" })).StatusCode);
    }
}
