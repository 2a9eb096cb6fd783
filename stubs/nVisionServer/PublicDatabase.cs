// Stand-in for the nVision server's own database work (stubs/nVisionServer): nVision keeps
// sessions, departments (companies) and devices (hosts with their addresses) in the public schema
// of its database, which the nVisionDotNet Web API reads too. This plain version creates that
// schema from sql/*.sql, writes the data file's companies and hosts where missing, and keeps
// sessions, departments and devices there.
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Npgsql;

namespace Tallarel.nVisionServer;

/// <summary>
/// nVision's public schema in the database named by the server's own configuration answer
/// (configuration/GetAppConfiguration/AppSettings, PostgreSqlSettings:NVisionDotNet).
/// </summary>
internal sealed class PublicDatabase(string connectionString)
{
    public static PublicDatabase Create(JObject data)
    {
        var settings = data["configuration"]?["GetAppConfiguration"]?["AppSettings"];
        string Setting(string name) => (string?)settings?[$"PostgreSqlSettings:NVisionDotNet:{name}"]
            ?? throw new InvalidOperationException($"The data file names no PostgreSqlSettings:NVisionDotNet:{name}.");

        var database = new PublicDatabase(new NpgsqlConnectionStringBuilder
        {
            Host = Setting("Host"),
            Port = int.Parse(Setting("Port")),
            Username = Setting("Username"),
            Password = Setting("Password"),
            Database = Setting("Database"),
        }.ConnectionString);
        database.Prepare(data).GetAwaiter().GetResult();
        return database;
    }

    public async Task<string> StartSession(int userId)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
        await Execute("insert into public.sessions (token, user_id) values ($1, $2)", token, userId);
        return token;
    }

    public Task EndSession(string token) => Execute("delete from public.sessions where token = $1", token);

    /// <summary>The user whose session the token is; null when it is none.</summary>
    public async Task<int?> SessionUser(string? token)
        => (int?)(await Query("select public.get_session_user_id($1::text)", ["UserId"], token)).Single()["UserId"];

    public Task<JArray> Departments() => Query(
        "select companyid, coalesce(mapid, 0), coalesce(name, '') from public.companies order by companyid",
        ["Id", "MapId", "Name"]);

    /// <summary>A new department takes the next free id and no map of its own.</summary>
    public async Task<int> AddDepartment(string name)
        => (int)(await Query(
            "insert into public.companies (companyid, name) select coalesce(max(companyid), 0) + 1, $1 from public.companies returning companyid",
            ["Id"], name)).Single()["Id"]!;

    public Task EditDepartment(int id, string name)
        => ExecuteOne("update public.companies set name = $2 where companyid = $1", $"No department {id}.", id, name);

    public Task DeleteDepartment(int id)
        => ExecuteOne("delete from public.companies where companyid = $1", $"No department {id}.", id);

    /// <summary>
    /// The devices that are not deleted, with their primary address, type and department's map; one
    /// when an id is given.
    /// </summary>
    public Task<JArray> Devices(int? id) => Query(
        """
        select h.id, coalesce(h.name, ''), coalesce(h.displayname, ''), coalesce(a.dnsname, ''), coalesce(a.ipaddress, ''), h.companyid, c.mapid, coalesce(t.name, '')
        from public.hosts h left join public.addresses a on a.host_id = h.id and a.isprimary
        left join public.companies c on c.companyid = h.companyid left join public.hosttypes t on t.typeid = h.hosttype
        where not coalesce(h.deleted, false) and ($1::integer is null or h.id = $1)
        order by h.id
        """,
        ["Id", "Name", "FriendlyName", "Dns", "Ip", "DepartmentId", "MapId", "Type"], id);

    public Task MoveDevice(int deviceId, int departmentId)
        => ExecuteOne("update public.hosts set companyid = $2 where id = $1 and not coalesce(deleted, false)", $"No device {deviceId}.", deviceId, departmentId);

    /// <summary>Removes a device it holds with its addresses, inventory and permissions.</summary>
    public Task DeleteDevice(int id) => ExecuteOne(
        """
        with addresses as (delete from public.addresses where host_id = $1),
             inventory as (delete from public.hardwareinventory where nodeid = $1),
             permissions as (delete from public.view_user_devices_permissions where host_id = $1)
        delete from public.hosts where id = $1 and not coalesce(deleted, false)
        """,
        $"No device {id}.", id);

    private async Task Prepare(JObject data)
    {
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "sql"), "*.sql").Order())
        {
            await Execute(await File.ReadAllTextAsync(file));
        }

        foreach (var company in data["companies"] ?? new JArray())
        {
            await Execute("insert into public.companies (companyid, mapid, name) values ($1, $2, $3) on conflict do nothing",
                (int)company["Id"]!, (int?)company["MapId"], (string?)company["Name"]);
        }

        foreach (var host in data["hosts"] ?? new JArray())
        {
            await Execute("insert into public.hosts (id, name, displayname, companyid, deleted) values ($1, $2, $3, $4, false) on conflict do nothing",
                (int)host["Id"]!, (string?)host["Name"], (string?)host["FriendlyName"], (int?)host["DepartmentId"]);
            await Execute("insert into public.addresses (id, host_id, dnsname, ipaddress, isprimary, deleted) values ($1, $1, $2, $3, true, false) on conflict do nothing",
                (int)host["Id"]!, (string?)host["Dns"], (string?)host["Ip"]);
        }
    }

    private async Task ExecuteOne(string sql, string notFound, params object?[] values)
    {
        if (await Execute(sql, values) == 0) throw new InvalidOperationException(notFound);
    }

    private async Task<int> Execute(string sql, params object?[] values)
    {
        await using var connection = new NpgsqlConnection(connectionString);
        await connection.OpenAsync();
        return await Command(connection, sql, values).ExecuteNonQueryAsync();
    }

    private async Task<JArray> Query(string sql, string[] names, params object?[] values)
    {
        await using var connection = new NpgsqlConnection(connectionString);
        await connection.OpenAsync();
        await using var reader = await Command(connection, sql, values).ExecuteReaderAsync();
        var rows = new JArray();
        while (await reader.ReadAsync())
        {
            var row = new JObject();
            for (var i = 0; i < names.Length; i++) row[names[i]] = reader.IsDBNull(i) ? null : JToken.FromObject(reader.GetValue(i));
            rows.Add(row);
        }

        return rows;
    }

    private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object?[] values)
    {
        var command = new NpgsqlCommand(sql, connection);
        foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
        return command;
    }
}
