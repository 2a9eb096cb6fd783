// Stand-in for the nVision server's side of Courier (the product's JSON-over-WebSocket RPC): the
// nVision server is the only Courier client of the nVision Web service. This peer connects to the
// service's CourierApi_Endpoint, introduces itself with `connect`, answers `ping` with `pong`, and
// answers the remote modules the service calls (`method` -> `result`) from the "courier" object of
// the same JSON data file, keyed "<Interface>.<Method>":
//   - an answer that is an object with a "byFirstArgument" object is looked up with the call's
//     first argument; every other answer is returned as it stands;
//   - IAuthenticationRemoteModule.LoginUser checks the name and password against "logins" and the
//     account of the user with that name or email in "users", and opens a session row for it in
//     nVision's public.sessions; IAuthenticationRemoteModule.Logout ends that session;
//     IUserRemoteModule.GetUserById / IGroupRemoteModule.GetGroupById look in GetUsers / GetGroups;
//   - IEmailSenderRemoteModule.Send writes each message it receives to the mail folder;
//   - ILicenseRemoteModule.GetLicenseInfo always answers that there is no valid licence;
//   - a method the file does not name fails with a remote error.
// Each call it receives is written to the console. CallAsync calls the service's own Courier
// modules, so their jobs can be run (POST /courier/<Interface full name>.<Method>, body: the
// parameters as a JSON array).
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.nVisionServer;

public sealed class CourierPeer
{
    private readonly Uri _endpoint;
    private readonly string _dataFile;
    private readonly string _mailFolder;
    private readonly ConcurrentDictionary<string, TaskCompletionSource<JObject>> _calls = new();
    private readonly SemaphoreSlim _sendLock = new(1, 1);
    private ClientWebSocket? _socket;

    /// <summary>nVision's own database, where a sign-in opens its session.</summary>
    internal PublicDatabase? Database { get; set; }
    private TaskCompletionSource _connected = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public CourierPeer(Uri endpoint, string dataFile, string mailFolder)
    {
        _endpoint = endpoint;
        _dataFile = dataFile;
        _mailFolder = mailFolder;
    }

    /// <summary>Completes once the service has answered `connected`.</summary>
    public Task Connected => _connected.Task;

    /// <summary>
    /// Connects, and connects again two seconds after the service closes or cannot be reached,
    /// until the token is cancelled.
    /// </summary>
    public async Task RunAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                await RunOnceAsync(token);
            }
            catch (Exception e) when (!token.IsCancellationRequested)
            {
                Console.WriteLine($"courier: {e.Message}");
            }

            _connected = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            try { await Task.Delay(TimeSpan.FromSeconds(2), token); } catch (OperationCanceledException) { }
        }
    }

    private async Task RunOnceAsync(CancellationToken token)
    {
        using var socket = new ClientWebSocket();
        await socket.ConnectAsync(_endpoint, token);
        _socket = socket;
        await SendAsync(new JObject { ["msg"] = "connect", ["version"] = "0.0.1", ["client"] = new JObject { ["type"] = "nVisionCoreNG", ["version"] = "1.0" } });
        var buffer = new byte[64 * 1024];
        while (socket.State == WebSocketState.Open)
        {
            using var text = new MemoryStream();
            WebSocketReceiveResult received;
            do
            {
                received = await socket.ReceiveAsync(buffer, token);
                if (received.MessageType == WebSocketMessageType.Close) return;
                text.Write(buffer, 0, received.Count);
            } while (!received.EndOfMessage);

            var message = JObject.Parse(Encoding.UTF8.GetString(text.ToArray()));
            _ = Task.Run(() => HandleAsync(message), token);
        }
    }

    private async Task HandleAsync(JObject message)
    {
        switch (((string?)message["msg"])?.ToLowerInvariant())
        {
            case "connected":
                Console.WriteLine($"courier: connected to {_endpoint}");
                _connected.TrySetResult();
                break;
            case "failed":
                Console.WriteLine($"courier: connection refused: {message["error"]}");
                break;
            case "ping":
                await SendAsync(new JObject { ["msg"] = "pong", ["pingId"] = message["id"] });
                break;
            case "method":
                var method = (string)message["method"]!;
                var parameters = message["params"] as JArray ?? new JArray();
                Console.WriteLine($"courier: {method} {parameters.ToString(Formatting.None)}");
                var result = new JObject { ["msg"] = "result", ["id"] = message["id"] };
                try
                {
                    result["result"] = await AnswerAsync(method, parameters);
                }
                catch (Exception e)
                {
                    result["error"] = e.Message;
                    result["fullException"] = e.ToString();
                }
                await SendAsync(result);
                break;
            case "result":
                if (_calls.TryRemove((string)message["id"]!, out var call)) call.TrySetResult(message);
                break;
            case "error":
                Console.WriteLine($"courier: error from the service: {message["reason"]}");
                break;
        }
    }

    /// <summary>
    /// Calls a Courier module of the service by the full name of its interface and the method's
    /// name, with positional parameters; a remote error is thrown.
    /// </summary>
    public async Task<JToken?> CallAsync(string method, JArray parameters, TimeSpan timeout)
    {
        await Connected.WaitAsync(timeout);
        var id = Guid.NewGuid().ToString();
        var answer = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
        _calls[id] = answer;
        await SendAsync(new JObject { ["msg"] = "method", ["id"] = id, ["method"] = method, ["params"] = parameters });
        try
        {
            var result = await answer.Task.WaitAsync(timeout);
            if (result["error"] is JValue { Type: JTokenType.String } error) throw new InvalidOperationException((string)error!);
            return result["result"];
        }
        finally
        {
            _calls.TryRemove(id, out _);
        }
    }

    private async Task SendAsync(JObject message)
    {
        var bytes = Encoding.UTF8.GetBytes(message.ToString(Formatting.None));
        await _sendLock.WaitAsync();
        try
        {
            await _socket!.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
        }
        finally
        {
            _sendLock.Release();
        }
    }

    private async Task<JToken?> AnswerAsync(string method, JArray parameters)
    {
        var data = JObject.Parse(File.ReadAllText(_dataFile));
        var courier = data["courier"] as JObject ?? new JObject();
        var parts = method.Split('.');
        var name = parts.Length >= 2 ? $"{parts[^2]}.{parts[^1]}" : method;
        var first = parameters.FirstOrDefault();
        switch (name)
        {
            case "ILicenseRemoteModule.GetLicenseInfo":
                // The licence is always refused: no module, no agreement.
                return new JObject { ["isFreemium"] = false, ["isServiceAgreement"] = false, ["modules"] = 0 };
            case "IAuthenticationRemoteModule.LoginUser":
                bool Named(JToken x, string key) => string.Equals((string?)x[key], (string?)first, StringComparison.OrdinalIgnoreCase);
                var login = (data["logins"] as JArray)?.FirstOrDefault(x => Named(x, "EmailOrUsername"));
                var user = (data["users"]?["GetUsers"]?["List"] as JArray)?.FirstOrDefault(x => Named(x, "UserName") || Named(x, "Email"));
                if (login is null || user is null || (string?)login["Password"] != (string?)parameters.ElementAtOrDefault(1))
                    return new JObject { ["error"] = "IncorrectUserOrPassword" };
                if ((bool?)user["Enabled"] != true) return new JObject { ["error"] = "UserDisabled" };
                if ((bool?)user["Activated"] != true) return new JObject { ["error"] = "UserNotActive" };
                return new JObject { ["error"] = null, ["result"] = await Database!.StartSession((int)user["Id"]!) };
            case "IAuthenticationRemoteModule.Logout":
                await Database!.EndSession((string)first!);
                return null;
            case "IEmailSenderRemoteModule.Send":
                Directory.CreateDirectory(_mailFolder);
                File.WriteAllText(Path.Combine(_mailFolder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.json"), first?.ToString() ?? "null");
                return new JObject { ["error"] = null };
            case "IUserRemoteModule.GetUserById":
            case "IGroupRemoteModule.GetGroupById":
                var list = courier[name.Replace("ById", "s")] as JArray;
                return list?.FirstOrDefault(x => (string?)x["id"] == (string?)first)
                    ?? throw new KeyNotFoundException($"{name}: no entry with id {first}");
        }

        if (!courier.TryGetValue(name, out var answer))
        {
            throw new MissingMethodException($"The nVision stand-in does not answer {method}");
        }

        if (answer is JObject { Count: 1 } keyed && keyed["byFirstArgument"] is JObject byFirst)
        {
            return byFirst[first?.ToString() ?? ""] ?? throw new KeyNotFoundException($"{name}: no answer for {first}");
        }

        return answer;
    }
}
