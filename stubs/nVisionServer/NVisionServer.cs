// Stand-in for the nVision server (nVisionCoreNG), the host that commands other machines and that
// the nVisionDotNet Web API reaches through its JSON-RPC connectors. It is not rebuilt: this plain
// server accepts WebSockets with the subprotocol "nVision.NET" at the paths the connectors use
// (configuration, authentication, users, groups, devices, departments, device/remoteAccess,
// scripts, fixedAssets) and answers each method from the JSON data file that a run writes:
//   { "<path>": { "<Method>": <answer>, "<Method>ById": { "<id>": <answer> } }, "users": ... }
// An answer keyed by id is looked up with the call's first argument. LoginUser checks the name and
// password against "logins" in the same file. The licence answer always refuses.
using System.Net.WebSockets;
using Newtonsoft.Json.Linq;
using StreamJsonRpc;

namespace Tallarel.nVisionServer;

public static class NVisionServer
{
    public const string SubProtocol = "nVision.NET";

    public static async Task Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var dataFile = builder.Configuration["data"] ?? "nvision-data.json";
        // With --courier <the service's CourierApi_Endpoint> it is also the service's Courier peer.
        var courier = builder.Configuration["courier"];
        var peer = courier is null ? null : new CourierPeer(new Uri(courier), dataFile, builder.Configuration["mail"] ?? "mail");
        var app = Build(builder, dataFile, peer);
        using var stop = new CancellationTokenSource();
        var peerRun = peer?.RunAsync(stop.Token) ?? Task.CompletedTask;
        await app.RunAsync();
        stop.Cancel();
        await peerRun;
    }

    /// <summary>
    /// Builds the server on the given builder; the data file is read again on every call, so a run
    /// may rewrite it while the server is up.
    /// </summary>
    public static WebApplication Build(WebApplicationBuilder builder, string dataFile, CourierPeer? peer = null)
    {
        var app = builder.Build();
        app.UseWebSockets();
        if (peer is not null)
        {
            // Calls one of the service's own Courier modules; the body is the parameters as a JSON array.
            app.MapPost("/courier/{method}", async (string method, HttpRequest request) =>
            {
                var parameters = JArray.Parse(await new StreamReader(request.Body).ReadToEndAsync());
                try
                {
                    var result = await peer.CallAsync(method, parameters, TimeSpan.FromSeconds(30));
                    return Results.Content(result?.ToString() ?? "null", "application/json");
                }
                catch (Exception e)
                {
                    return Results.Problem(e.Message, statusCode: StatusCodes.Status502BadGateway);
                }
            });
        }

        app.Map("/{**path}", async context =>
        {
            if (!context.WebSockets.IsWebSocketRequest || !context.WebSockets.WebSocketRequestedProtocols.Contains(SubProtocol))
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }

            var path = (string)context.Request.RouteValues["path"]!;
            using var webSocket = await context.WebSockets.AcceptWebSocketAsync(SubProtocol);
            using var jsonRpc = new JsonRpc(new WebSocketMessageHandler(webSocket));
            foreach (var method in Methods(dataFile, path))
            {
                jsonRpc.AddLocalRpcMethod(method, new Func<JToken?>(() => Answer(dataFile, path, method, null, null)));
                jsonRpc.AddLocalRpcMethod(method, new Func<JToken?, JToken?>(a => Answer(dataFile, path, method, a, null)));
                jsonRpc.AddLocalRpcMethod(method, new Func<JToken?, JToken?, JToken?>((a, b) => Answer(dataFile, path, method, a, b)));
            }

            jsonRpc.StartListening();
            await jsonRpc.Completion.ContinueWith(_ => { });
        });
        return app;
    }

    private static JObject Data(string dataFile) => JObject.Parse(File.ReadAllText(dataFile));

    private static IEnumerable<string> Methods(string dataFile, string path)
    {
        var methods = (Data(dataFile)[path] as JObject)?.Properties().Select(x => x.Name).ToList() ?? [];
        if (path == "configuration") methods.Add("GetLicenseInfo");
        if (path == "authentication") methods.Add("LoginUser");
        return methods.Distinct();
    }

    private static JToken? Answer(string dataFile, string path, string method, JToken? first, JToken? second)
    {
        var data = Data(dataFile);
        switch (path, method)
        {
            case ("configuration", "GetLicenseInfo"):
                // The licence is always refused: no module, expired.
                return JObject.FromObject(new { IsFreemium = false, IsTrial = false, IsServiceAgreement = false, Modules = 0, Expires = DateTime.UtcNow.AddDays(-1), IsOffline = false, IsCloudConnect = false });
            case ("authentication", "LoginUser"):
                var login = (data["logins"] as JArray)?.FirstOrDefault(x =>
                    string.Equals((string?)x["EmailOrUsername"], (string?)first?["EmailOrUsername"], StringComparison.OrdinalIgnoreCase)
                    && (string?)x["Password"] == (string?)first?["Password"]);
                return login is null
                    ? JObject.FromObject(new { Error = "IncorrectPassword" })
                    : JObject.FromObject(new { Result = (string?)login["SessionToken"] });
        }

        var answer = data[path]?[method];
        if (answer is JObject byId && first is JValue id && byId.TryGetValue(id.ToString(), out var found))
        {
            return found;
        }

        return answer is null || answer.Type == JTokenType.Null ? null : answer;
    }
}
