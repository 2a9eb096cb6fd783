// Stand-in for the nVision server (nVisionCoreNG), the host that commands other machines and that
// the nVisionDotNet Web API reaches through its JSON-RPC connectors. It is not rebuilt: this plain
// server accepts WebSockets with the subprotocol "nVision.NET" at the paths the connectors use
// (configuration, authentication, users, groups, devices, departments, device/remoteAccess,
// scripts, fixedAssets) and answers each method from the JSON data file that a run writes:
//   { "<path>": { "<Method>": <answer>, "<Method>ById": { "<id>": <answer> } }, "users": ... }
// An answer keyed by id is looked up with the call's first argument; a "<Name>ById" method with no
// answer of its own finds the item with that Id in the "List" of "Get<Name>s" (GetUserById in
// GetUsers). The licence answer always refuses.
// What nVision keeps in its own database (public schema) lives there: the server creates that
// schema (sql/*.sql) in the database its configuration names, writes the data file's "companies"
// and "hosts" into it, answers sign-in against the file's "logins" with a new session row,
// and serves and changes departments and devices in those tables, telling connected clients
// (NotifyDepartmentChanged, NotifyDeviceChanged) as nVision does. Mail is sent by writing each
// message to the folder "<data file>.mail".
using System.Collections.Concurrent;
using System.Net.WebSockets;
using Newtonsoft.Json;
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
        var peer = courier is null ? null : new CourierPeer(new Uri(courier), dataFile, builder.Configuration["mail"] ?? $"{dataFile}.mail");
        var app = Build(builder, dataFile, peer);
        using var stop = new CancellationTokenSource();
        var peerRun = peer?.RunAsync(stop.Token) ?? Task.CompletedTask;
        await app.RunAsync();
        stop.Cancel();
        await peerRun;
    }

    /// <summary>
    /// Builds the server on the given builder and prepares nVision's database; the data file is
    /// read again on every call, so a run may rewrite it while the server is up.
    /// </summary>
    public static WebApplication Build(WebApplicationBuilder builder, string dataFile, CourierPeer? peer = null)
    {
        var database = PublicDatabase.Create(Data(dataFile));
        if (peer is not null) peer.Database = database;
        var connections = new ConcurrentDictionary<JsonRpc, string>();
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
                    var result = await peer.CallAsync(method, parameters, TimeSpan.FromSeconds(90));
                    return Results.Content(result?.ToString(Formatting.None) ?? "null", "application/json");
                }
                catch (Exception e)
                {
                    return Results.Problem(e.Message, statusCode: StatusCodes.Status502BadGateway);
                }
            });
        }

        app.Map("/{**path}", context => Serve(context, dataFile, database, connections));
        return app;
    }

    /// <summary>
    /// One client connection: the methods of its path, answered until the client goes away; changes
    /// are told to every client connected at the path the notification belongs to.
    /// </summary>
    private static async Task Serve(HttpContext context, string dataFile, PublicDatabase database, ConcurrentDictionary<JsonRpc, string> connections)
    {
        if (!context.WebSockets.IsWebSocketRequest || !context.WebSockets.WebSocketRequestedProtocols.Contains(SubProtocol))
        {
            context.Response.StatusCode = StatusCodes.Status400BadRequest;
            return;
        }

        var path = (string)context.Request.RouteValues["path"]!;
        using var webSocket = await context.WebSockets.AcceptWebSocketAsync(SubProtocol);
        using var jsonRpc = new JsonRpc(new WebSocketMessageHandler(webSocket));
        var calls = new Calls(dataFile, database, (toPath, method, argument) =>
            Task.WhenAll(connections.Where(x => x.Value == toPath).Select(x => x.Key.NotifyAsync(method, argument))));
        foreach (var method in Methods(dataFile, path))
        {
            jsonRpc.AddLocalRpcMethod(method, new Func<Task<JToken?>>(() => calls.Answer(path, method, null, null)));
            jsonRpc.AddLocalRpcMethod(method, new Func<JToken?, Task<JToken?>>(a => calls.Answer(path, method, a, null)));
            jsonRpc.AddLocalRpcMethod(method, new Func<JToken?, JToken?, Task<JToken?>>((a, b) => calls.Answer(path, method, a, b)));
        }

        connections[jsonRpc] = path;
        jsonRpc.StartListening();
        await jsonRpc.Completion.ContinueWith(_ => { });
        connections.TryRemove(jsonRpc, out _);
    }

    internal static JObject Data(string dataFile) => JObject.Parse(File.ReadAllText(dataFile));

    private static IEnumerable<string> Methods(string dataFile, string path)
    {
        var answers = Data(dataFile)[path] as JObject;
        var methods = answers?.Properties().Select(x => x.Name).ToList() ?? [];
        methods.AddRange(methods.Where(x => x.StartsWith("Get") && x.EndsWith('s')).Select(x => $"Get{x[3..^1]}ById").ToList());
        methods.AddRange(path switch
        {
            "configuration" => ["GetLicenseInfo"],
            "authentication" => ["LoginUser", "Logout"],
            "departments" => ["Get", "Add", "Edit", "Delete"],
            "devices" => ["GetDevices", "GetDeviceById", "MoveToDepartment"],
            "mail" => ["Send", "GetStatus"],
            _ => [],
        });
        return methods.Distinct();
    }

    private sealed class Calls(string dataFile, PublicDatabase database, Func<string, string, object, Task> notify)
    {
        public async Task<JToken?> Answer(string path, string method, JToken? first, JToken? second)
        {
            var data = Data(dataFile);
            switch (path, method)
            {
                case ("configuration", "GetLicenseInfo"):
                    // The licence is always refused: no module, expired.
                    return JObject.FromObject(new { IsFreemium = false, IsTrial = false, IsServiceAgreement = false, Modules = 0, Expires = DateTime.UtcNow.AddDays(-1), IsOffline = false, IsCloudConnect = false });
                case ("authentication", "LoginUser"):
                    return await LoginUser(data, (string?)first?["EmailOrUsername"], (string?)first?["Password"]);
                case ("authentication", "Logout"):
                    await database.EndSession((string)first!["SessionId"]!);
                    return null;
                case ("departments", "Get"):
                    return new JObject { ["List"] = await database.Departments() };
                case ("departments", "Add"):
                    await DepartmentChanged(await database.AddDepartment((string)first!["Name"]!));
                    return null;
                case ("departments", "Edit"):
                    await database.EditDepartment((int)first!["Id"]!, (string)first["Name"]!);
                    await DepartmentChanged((int)first["Id"]!);
                    return null;
                case ("departments", "Delete"):
                    await database.DeleteDepartment((int)first!["Id"]!);
                    await DepartmentChanged((int)first["Id"]!);
                    return null;
                case ("devices", "GetDevices"):
                    return new JObject { ["List"] = await database.Devices(null) };
                case ("devices", "GetDeviceById"):
                    return (await database.Devices((int)first!)).FirstOrDefault();
                case ("mail", "Send"):
                    return Send(first!);
                case ("mail", "GetStatus"):
                    return new JArray(first!.Select(id => new JObject { ["EmailId"] = id, ["Status"] = File.Exists(MailFile((string)id!)) ? 1 : 3 }));
                case ("devices", "MoveToDepartment"):
                    await database.MoveDevice((int)first!["DeviceId"]!, (int)first["DepartmentId"]!);
                    await notify("devices", "NotifyDeviceChanged", new { DeviceId = (int)first["DeviceId"]! });
                    return null;
            }

            var answer = data[path]?[method];
            if (answer is JObject byId && first is JValue id && byId.TryGetValue(id.ToString(), out var found))
            {
                return found;
            }

            if (answer is null && method.EndsWith("ById") && first is JValue itemId)
            {
                return (data[path]?[$"{method[..^4]}s"]?["List"] as JArray)?.FirstOrDefault(x => x["Id"]?.ToString() == itemId.ToString());
            }

            return answer is null || answer.Type == JTokenType.Null ? null : answer;
        }

        /// <summary>
        /// Sends an e-mail by writing it, attachments included, to the mail folder beside the data
        /// file (one JSON file per message, named by its id); a message with no recipient is refused.
        /// </summary>
        private JObject Send(JToken request)
        {
            if (string.IsNullOrWhiteSpace((string?)request["To"])) return new JObject { ["Result"] = false, ["ErrorCode"] = "NoRecipients" };

            var id = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(MailFile(id))!);
            File.WriteAllText(MailFile(id), request.ToString());
            return new JObject { ["Result"] = true, ["EmailId"] = id };
        }

        private string MailFile(string id) => Path.Combine($"{dataFile}.mail", $"{id}.json");

        private Task DepartmentChanged(int id) => notify("departments", "NotifyDepartmentChanged", new { DepartmentId = id });

        /// <summary>
        /// Checks the name and password against the data file's logins and the account of the user
        /// with that name or email, and opens a session for that user.
        /// </summary>
        private async Task<JToken> LoginUser(JObject data, string? emailOrUsername, string? password)
        {
            if (string.IsNullOrWhiteSpace(emailOrUsername)) return Error("MissingEmailOrUsername");

            bool Named(JToken x, string key) => string.Equals((string?)x[key], emailOrUsername, StringComparison.OrdinalIgnoreCase);
            var login = (data["logins"] as JArray)?.FirstOrDefault(x => Named(x, "EmailOrUsername"));
            var user = (data["users"]?["GetUsers"]?["List"] as JArray)?.FirstOrDefault(x => Named(x, "UserName") || Named(x, "Email"));
            if (login is null || user is null) return Error("UsernameNotFound");
            if ((string?)login["Password"] != password) return Error("IncorrectPassword");
            if ((bool?)user["Enabled"] != true || (bool?)user["Activated"] != true) return Error("InactiveAccount");

            return new JObject { ["Result"] = await database.StartSession((int)user["Id"]!) };
        }

        private static JObject Error(string error) => new() { ["Error"] = error };
    }
}
