using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Npgsql;
using Xunit;
using Tallarel.nVisionServer;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Api;

/// <summary>
/// The Web API as its Program.Main starts it, on a loopback port, against a database of its own
/// (dropped at the end) and the nVision server stand-in, which answers from nvision-data.json
/// beside it with the database settings filled in and creates nVision's public objects there.
/// The client is signed in as the sample administrator.
/// </summary>
public sealed class RunningApp : IAsyncLifetime
{
    private readonly string _database = $"nvision_webapi_{Guid.NewGuid():N}";
    private readonly NpgsqlConnectionStringBuilder _server = new(
        Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
        ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

    private WebApplication? _standIn;

    /// <summary>Signs in by its bearer header only: the session cookies that sign-in answers set are not kept.</summary>
    public HttpClient Client { get; } = new(new HttpClientHandler { UseCookies = false });

    public string DataFile { get; } = Path.Combine(Path.GetTempPath(), $"nvision-data-{Guid.NewGuid():N}.json");

    public NpgsqlConnection Db() => new(new NpgsqlConnectionStringBuilder(_server.ConnectionString) { Database = _database }.ConnectionString);

    public async Task InitializeAsync()
    {
        await using (var server = new NpgsqlConnection(_server.ConnectionString))
        {
            await server.OpenAsync();
            await new NpgsqlCommand($"create database {_database}", server).ExecuteNonQueryAsync();
        }

        var data = JsonNode.Parse(await File.ReadAllTextAsync(Path.Combine(AppContext.BaseDirectory, "nvision-data.json")))!;
        var settings = data["configuration"]!["GetAppConfiguration"]!["AppSettings"]!;
        foreach (var connection in new[] { "NVisionDotNet", "NVisionReport" })
        {
            settings[$"PostgreSqlSettings:{connection}:Host"] = _server.Host;
            settings[$"PostgreSqlSettings:{connection}:Port"] = _server.Port.ToString();
            settings[$"PostgreSqlSettings:{connection}:Username"] = _server.Username;
            settings[$"PostgreSqlSettings:{connection}:Password"] = _server.Password;
            settings[$"PostgreSqlSettings:{connection}:Database"] = _database;
        }

        await File.WriteAllTextAsync(DataFile, data.ToJsonString());

        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{FreePort()}");
        _standIn = NVisionServer.Build(builder, DataFile);
        await _standIn.StartAsync();

        int apiPort = FreePort();
        Client.BaseAddress = new Uri($"http://127.0.0.1:{apiPort}/nVision/");
        _ = Task.Run(() => Program.Main([
            "--environment", "Development", "--applicationName", "Tallarel.nVisionDotNet.WebApi", "--urls", $"http://127.0.0.1:{apiPort}",
            $"--JsonRpcSettings:BaseServerUri=ws://{_standIn.Urls.Single()[7..]}/",
            "--JsonRpcSettings:ConfigurationEndpoint:Token=start"]));

        // Ready once the users have come over from the nVision server with their roles, and the API answers.
        for (var i = 0; i < 120; i++)
        {
            try
            {
                if (await Scalar<long>("""select count(*) from interoperability."Users" where "Id" = 1 and "Modules" <> 0""") == 1
                    && (await Client.GetAsync("api/domains")).IsSuccessStatusCode)
                {
                    var signIn = await Client.PostAsJsonAsync("api/authentication", new { login = "admin", password = "secret", domain = "local" });
                    Client.DefaultRequestHeaders.Authorization = new("Bearer", (string)(await Json(signIn))["id"]!);
                    return;
                }
            }
            catch (Exception e) when (e is HttpRequestException or PostgresException)
            {
            }

            await Task.Delay(500);
        }

        throw new TimeoutException("The Web API did not start.");
    }

    public async Task<T?> Scalar<T>(string sql, params object[] values)
    {
        await using var db = Db();
        await db.OpenAsync();
        await using var command = new NpgsqlCommand(sql, db);
        foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value });
        var result = await command.ExecuteScalarAsync();
        return result is null or DBNull ? default : (T)result;
    }

    /// <summary>
    /// Waits up to ten seconds for the query to answer the expected value: what the app stores
    /// after the nVision server told it of a change.
    /// </summary>
    public async Task<T> Until<T>(string sql, T expected, params object[] values)
    {
        for (var i = 0; i < 40 && !Equals(await Scalar<T>(sql, values), expected); i++)
        {
            await Task.Delay(250);
        }

        Assert.Equal(expected, await Scalar<T>(sql, values));
        return expected;
    }

    public static async Task<JsonNode> Json(HttpResponseMessage response)
        => JsonNode.Parse(await response.Content.ReadAsStringAsync())!;

    public async Task DisposeAsync()
    {
        if (_standIn is not null) await _standIn.DisposeAsync();
        File.Delete(DataFile);
        if (Directory.Exists($"{DataFile}.mail")) Directory.Delete($"{DataFile}.mail", true);
        await using var server = new NpgsqlConnection(_server.ConnectionString);
        await server.OpenAsync();
        await new NpgsqlCommand($"drop database if exists {_database} with (force)", server).ExecuteNonQueryAsync();
    }

    private static int FreePort()
    {
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}

[CollectionDefinition(nameof(RunningApp))]
public sealed class RunningAppCollection : ICollectionFixture<RunningApp>;

internal static class NpgsqlTimestamps
{
    /// <summary>
    /// The program sets Npgsql's legacy timestamp switch for its whole process before any
    /// connection; the tests share one process, so it is set before any test runs.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void UseLegacyTimestamps() => AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
}
