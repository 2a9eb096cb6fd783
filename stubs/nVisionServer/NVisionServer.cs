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
// (NotifyDepartmentChanged, NotifyDeviceChanged) as nVision does: a session's devices (by its
// user's departments), a map's devices (by their department's map), shutdown and restart of the
// devices it holds, and deletion. A device's state, logged users and performance are what its
// agent last reported (the file's "agents", by device id). Sign-in by authorization code, password
// change and clear, and activation work on the file's "logins" and users and write the file back.
// Mail is sent by writing each message to the folder "<data file>.mail".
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
            "authentication" => ["LoginUser", "Logout", "LoginByCode"],
            "users" => ["ActivateUser", "ChangePassword", "ClearPassword"],
            "departments" => ["Get", "Add", "Edit", "Delete"],
            "devices" => ["GetDevices", "GetDeviceById", "MoveToDepartment", "GetDevicesBySessionToken", "GetMapDevices", "GetBasicPerformance",
                "ShutdownDevice", "RestartDevice", "DeleteDeviceAndUninstallAgent"],
            "mail" => ["Send", "GetStatus"],
            _ => [],
        });
        return methods.Distinct();
    }

    private sealed class Calls(string dataFile, PublicDatabase database, Func<string, string, object, Task> notify)
    {
        private static readonly object Writing = new();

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
                case ("authentication", "LoginByCode"):
                    return await LoginByCode(data, (string?)first?["AuthorizationCode"]);
                case ("users", "ChangePassword"):
                    var sessionUser = await database.SessionUser((string?)first?["SessionId"]);
                    return Change(changed => ChangePassword(changed, first!, sessionUser));
                case ("users", "ClearPassword"):
                    return Change(changed => ClearPassword(changed, (string?)first?["Token"]));
                case ("users", "ActivateUser"):
                    var activationToken = (string?)first?["ActivationToken"];
                    JToken? activated = null;
                    var activation = Change(changed => Activate(activated = Users(changed).FirstOrDefault(x => activationToken is not null && (string?)x["ActivationToken"] == activationToken)));
                    if (activation["Error"] is null) await notify("users", "NotifyUserChanged", new { UserId = (int)activated!["Id"]! });
                    return activation;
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
                case ("devices", "GetDevicesBySessionToken"):
                    var viewer = await database.SessionUser((string?)first?["SessionToken"]);
                    var user = Users(data).FirstOrDefault(x => (int?)x["Id"] == viewer) ?? throw new InvalidOperationException("No signed-in user has this session.");
                    return await DeviceList(data, x => (bool?)user["HasAccessToAllDepartments"] == true
                        || user["HasAccessToDepartments"]?.Any(d => (int?)d == (int?)x["DepartmentId"]) == true);
                case ("devices", "GetMapDevices"):
                    return await DeviceList(data, x => (int?)x["MapId"] == (int?)first?["MapId"]);
                case ("devices", "GetBasicPerformance"):
                    return await Performance(data, first!);
                case ("devices", "ShutdownDevice"):
                case ("devices", "RestartDevice"):
                    // Sent to a device it holds (the agent does the rest); any other device is refused.
                    if ((await database.Devices((int)first!["DeviceId"]!)).Count == 0) throw new InvalidOperationException($"No device {first["DeviceId"]}.");
                    return null;
                case ("devices", "DeleteDeviceAndUninstallAgent"):
                    await database.DeleteDevice((int)first!["DeviceId"]!);
                    await notify("devices", "NotifyDeviceChanged", new { DeviceId = (int)first["DeviceId"]! });
                    return null;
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
        /// The devices of nVision's tables that the filter keeps, each with the state, logged users
        /// and maps (its department's) that the device list shows.
        /// </summary>
        private async Task<JObject> DeviceList(JObject data, Func<JToken, bool> keep)
            => new() { ["List"] = new JArray((await database.Devices(null)).Where(keep).Select(x => Device(data, x))) };

        private static JObject Device(JObject data, JToken row)
        {
            var agent = data["agents"]?[(string)row["Id"]!];
            var logged = agent?["LoggedUserIds"]?.Select(x => (int)x).ToList() ?? [];
            return new JObject
            {
                ["Id"] = row["Id"], ["Type"] = row["Type"], ["Name"] = row["Name"], ["FriendlyName"] = row["FriendlyName"], ["DNS"] = row["Dns"], ["IP"] = row["Ip"],
                ["State"] = agent?["State"] ?? "Unknown", ["AgentState"] = agent?["AgentState"] ?? "NoAgent",
                ["LoggedUsers"] = new JArray(Users(data).Where(x => logged.Contains((int)x["Id"]!))
                    .Select(x => new JObject { ["Id"] = x["Id"], ["FullName"] = x["FullName"], ["LoginName"] = x["UserName"], ["IsIssue"] = false })),
                ["MapIdList"] = row["MapId"]?.Type == JTokenType.Integer ? new JArray(row["MapId"]!) : new JArray(),
            };
        }

        /// <summary>
        /// The last performance sample of a device it holds, as the device's agent reported it, with
        /// the CPU usage over the time since the caller's previous counters.
        /// </summary>
        private async Task<JObject> Performance(JObject data, JToken request)
        {
            var id = (int)request["DeviceId"]!;
            var sample = (await database.Devices(id)).Count == 0 ? null : data["agents"]?[id.ToString()]?.DeepClone() as JObject;
            if (sample?["CpuPerformance"] is not JObject counters) throw new InvalidOperationException($"No agent of device {id} has reported.");

            var previous = request["PreviousCpuPerformance"];
            var elapsed = (long)counters["TotalTime"]! - ((long?)previous?["TotalTime"] ?? 0);
            sample["CpuUsagePercent"] = elapsed > 0 ? ((long)counters["UsedTime"]! - ((long?)previous?["UsedTime"] ?? 0)) * 100 / elapsed : 0;
            return sample;
        }

        private static IEnumerable<JToken> Users(JObject data) => data["users"]?["GetUsers"]?["List"] as JArray ?? [];

        private static IEnumerable<JToken> Logins(JObject data) => data["logins"] as JArray ?? [];

        private static bool Named(JToken item, string key, string? name) => string.Equals((string?)item[key], name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Makes a change to the data file's logins or users on the file as it is now and, unless the
        /// answer is an error, writes the file back; one change at a time. Later calls read the change.
        /// </summary>
        private JObject Change(Func<JObject, JObject> change)
        {
            lock (Writing)
            {
                var data = Data(dataFile);
                var answer = change(data);
                if (answer["Error"] is null)
                {
                    File.WriteAllText($"{dataFile}.new", data.ToString());
                    File.Move($"{dataFile}.new", dataFile, true);
                }

                return answer;
            }
        }

        /// <summary>The user's own session may change the password of its login, given the current one.</summary>
        private static JObject ChangePassword(JObject data, JToken request, int? sessionUser)
        {
            if (sessionUser is null || sessionUser != (int?)request["UserId"]) return Error("NotAuthenticated");

            var user = Users(data).FirstOrDefault(x => (int?)x["Id"] == sessionUser);
            var login = user is null ? null : Logins(data).FirstOrDefault(x => Named(x, "EmailOrUsername", (string?)user["UserName"]) || Named(x, "EmailOrUsername", (string?)user["Email"]));
            if (login is null) return Error("UserNotFound");
            if ((string?)login["Password"] != (string?)request["OldPassword"]) return Error("InvalidCurrentPassword");

            login["Password"] = request["NewPassword"];
            return new JObject();
        }

        /// <summary>Drops the password reset that the token names, so the token serves no more.</summary>
        private static JObject ClearPassword(JObject data, string? token)
        {
            var login = Logins(data).FirstOrDefault(x => token is not null && (string?)x["PasswordResetToken"] == token);
            if (login is null) return Error("TokenNotFound");

            ((JObject)login).Remove("PasswordResetToken");
            return new JObject();
        }

        /// <summary>The account that held the activation token is activated, and the token is used up.</summary>
        private static JObject Activate(JToken? user)
        {
            if (user is null) return Error("OperatorNotFound");

            user["Activated"] = true;
            ((JObject)user).Remove("ActivationToken");
            return new JObject();
        }

        /// <summary>
        /// Checks the name and password against the data file's logins and the account of the user
        /// with that name or email, and opens a session for that user.
        /// </summary>
        private async Task<JToken> LoginUser(JObject data, string? emailOrUsername, string? password)
        {
            if (string.IsNullOrWhiteSpace(emailOrUsername)) return Error("MissingEmailOrUsername");

            var login = Logins(data).FirstOrDefault(x => Named(x, "EmailOrUsername", emailOrUsername));
            var user = Users(data).FirstOrDefault(x => Named(x, "UserName", emailOrUsername) || Named(x, "Email", emailOrUsername));
            if (login is null || user is null) return Error("UsernameNotFound");
            if ((string?)login["Password"] != password) return Error("IncorrectPassword");
            if ((bool?)user["Enabled"] != true || (bool?)user["Activated"] != true) return Error("InactiveAccount");

            return new JObject { ["Result"] = await database.StartSession((int)user["Id"]!) };
        }

        /// <summary>
        /// Opens a session for the user whose login holds the authorization code that nVision handed
        /// out for a page address.
        /// </summary>
        private async Task<JToken> LoginByCode(JObject data, string? code)
        {
            var login = Logins(data).FirstOrDefault(x => code is not null && (string?)x["AuthorizationCode"] == code);
            var user = login is null ? null : Users(data).FirstOrDefault(x => Named(x, "UserName", (string?)login["EmailOrUsername"]) || Named(x, "Email", (string?)login["EmailOrUsername"]));
            if (user is null) return Error("InvalidCode");
            if ((bool?)user["Enabled"] != true) return Error("UserDisabled");
            if ((bool?)user["Activated"] != true) return Error("UserNotActive");

            return new JObject { ["Result"] = await database.StartSession((int)user["Id"]!) };
        }

        private static JObject Error(string error) => new() { ["Error"] = error };
    }
}
