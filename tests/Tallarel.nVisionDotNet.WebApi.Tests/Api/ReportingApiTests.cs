/*
 * Each test drives the running app's HTTP API through its signed-in client and then checks the
 * outcome twice: in the response and directly in the app's database through RunningApp.Scalar.
 * Each test first waits in AgentInformationTemplateId for the seeded predefined template, because
 * seeding can still be in progress when the fixture is ready. Report generation and scheduled
 * delivery finish in the background, so those tests poll, with Until or their own loop, before
 * asserting. Every class in the RunningApp collection shares one app and one database, so counts
 * assume that no other test writes the same rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using Tallarel.nVisionDotNet.Domain.Reports;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Api;

/// <summary>
/// Report templates, spaces, folders, parameter sets, favorites, search and event logs; a report run; the
/// report-occurrences job and the delivery to the nVision server's mail, through the running app.
/// </summary>
[Collection(nameof(RunningApp))]
public sealed class ReportingApiTests(RunningApp app)
{
    /// <summary>
    /// The statuses are cast to int because the columns return integers. Until compares the
    /// expected value with Equals and Scalar casts the raw result to T, so an enum here would never
    /// match.
    /// </summary>
    private const int Succeeded = (int)ReportStatus.Succeeded;
    private const int Sent = (int)ReportDeliveryStatus.Sent;

    [Fact]
    public async Task KeepsSpacesFoldersParameterSetsAndFavoritesAndLogsEachChangeOnce()
    {
        var templateId = await AgentInformationTemplateId();
        // The predefined space exists before any test creates one, so the list is never empty at
        // this point.
        Assert.Contains("Device monitoring", await app.Client.GetStringAsync("api/report-template-spaces"));

        var space = await app.Client.PostAsJsonAsync("api/report-template-spaces", new { name = "Operations", description = "Ops reports", visibility = "Admin", userGroupIds = Array.Empty<int>() });
        Assert.Equal(HttpStatusCode.Created, space.StatusCode);
        // A Created answer carries the new id as a bare JSON string, which is parsed back into a
        // Guid.
        var spaceId = Guid.Parse(((string?)await RunningApp.Json(space))!);
        Assert.Equal("Operations", await app.Scalar<string>("""select "Name" from dotnet."ReportTemplateSpaces" where "Id" = $1""", spaceId));

        var folder = await app.Client.PostAsJsonAsync($"api/report-template-spaces/{spaceId}/folders", new { spaceId, name = "Weekly" });
        Assert.Equal(HttpStatusCode.Created, folder.StatusCode);
        Assert.Equal(spaceId, await app.Scalar<Guid>("""select "SpaceId" from dotnet."ReportTemplateFolders" where "Name" = 'Weekly'"""));
        Assert.Contains("Weekly", await app.Client.GetStringAsync($"api/report-template-spaces/{spaceId}/folders"));
        // The space's detail embeds its folders. Index 0 is "Weekly" because the space was created
        // just above and holds no other folder.
        Assert.Equal("Weekly", (string?)(await RunningApp.Json(await app.Client.GetAsync($"api/report-template-spaces/{spaceId}")))["folders"]![0]!["name"]);

        var parameterSet = await app.Client.PostAsJsonAsync($"api/report-templates/{templateId}/parameter-sets", new { templateId, name = "All devices", parameters = Array.Empty<object>() });
        Assert.Equal(HttpStatusCode.Created, parameterSet.StatusCode);
        Assert.Equal(templateId, await app.Scalar<Guid>("""select "TemplateId" from dotnet."ReportParameterSets" where "Name" = 'All devices'"""));

        // Adding a favorite is only checked for a success code, not for Created. The list and the
        // row count below show that it was stored exactly once.
        Assert.True((await app.Client.PostAsJsonAsync("api/favorite-reports", new { templateId })).IsSuccessStatusCode);
        Assert.Contains(templateId.ToString(), await app.Client.GetStringAsync("api/favorite-reports?offset=0&limit=10"));
        Assert.Equal(1L, await app.Scalar<long>("""select count(*) from dotnet."FavoriteReports" where "TemplateId" = $1""", templateId));

        Assert.Contains("ReportTemplateSpaceCreated", await app.Client.GetStringAsync("api/event-logs?offset=0&limit=50"));
        // One row under the space's id is the "once" in the test's name: adding a folder to the
        // space does not log a second entry against the space.
        Assert.Equal(1L, await app.Scalar<long>("""select count(*) from dotnet."EventLogs" where "EntityId" = $1""", spaceId));
    }

    /// <summary>
    /// The required parameters come from the template's layout XML. After this test writes two
    /// parameters into a layout, a set that gives only one of them is refused with 422, and a set
    /// that gives both is created.
    /// </summary>
    [Fact]
    public async Task RejectsParameterValuesThatLeaveOutARequiredTemplateParameter()
    {
        await AgentInformationTemplateId();
        // The two templates that other tests run or search for are excluded, so overwriting this
        // template's layout cannot change their results.
        var templateId = await app.Scalar<Guid>("""select "Id" from dotnet."ReportTemplates" where not "SoftDeleted" and "Url" not in ('DevicesAgentInformationAndInventoryData', 'ClosedTicketsByDays')""");
        const string layout = """<XtraReportsLayoutSerializer Name="Sites"><Parameters><Parameter Name="Site" /><Parameter Name="Owner" /></Parameters></XtraReportsLayoutSerializer>""";
        // Scalar runs the update only for its side effect. An update returns no row, so the result
        // is the default value and is ignored.
        await app.Scalar<int>("""update dotnet."ReportTemplates" set "LayoutData" = convert_to($1, 'UTF8') where "Id" = $2""", layout, templateId);
        // Builds one single-mode string value for the given parameter key, as the parameter-set
        // endpoint expects.
        object Value(string key) => new { mode = "Single", key, data = new { type = "String", value = "HQ" } };

        var partial = await app.Client.PostAsJsonAsync($"api/report-templates/{templateId}/parameter-sets", new { templateId, name = "Site only", parameters = new[] { Value("Site") } });
        Assert.Equal(HttpStatusCode.UnprocessableEntity, partial.StatusCode);
        var full = await app.Client.PostAsJsonAsync($"api/report-templates/{templateId}/parameter-sets", new { templateId, name = "Site and owner", parameters = new[] { Value("Site"), Value("Owner") } });
        Assert.Equal(HttpStatusCode.Created, full.StatusCode);
    }

    /// <summary>
    /// A report is generated in the background. The test waits for the Succeeded status before it
    /// fetches the file, then checks that the CSV holds a row that the devices data source
    /// returned.
    /// </summary>
    [Fact]
    public async Task RunsAReportThroughItsLayoutAndServesTheFileWithTheRowsItsDataSourceReturned()
    {
        var run = await app.Client.PostAsJsonAsync("api/reports", new { templateId = await AgentInformationTemplateId(), fileFormat = "Csv", parameters = Array.Empty<object>() });
        Assert.Equal(HttpStatusCode.Created, run.StatusCode);
        var reportId = Guid.Parse(((string?)await RunningApp.Json(run))!);

        // Polls 40 times, every 250 ms, and asserts the status after the last try.
        await app.Until("""select "GenerationStatus" from dotnet."Reports" where "Id" = $1""", Succeeded, reportId);
        var file = await app.Client.GetAsync($"api/reports/{reportId}/file");
        Assert.Equal("text/csv", file.Content.Headers.ContentType?.MediaType);
        Assert.Contains("Workstation 1,127.0.0.1", await file.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task GeneratesTheDueOccurrenceOfASchedule_AndMailsItToItsRecipients()
    {
        var templateId = await AgentInformationTemplateId();
        var now = DateTime.Now;
        // Picks the next whole minute with at least 20 seconds to spare. At 12:00:25 it adds 35 s,
        // giving 12:01. At 12:00:50 it adds 10 s and one more minute, giving 12:02, because only
        // 10 s would be left. The lead is always between 20 and 80 seconds, and the format below
        // drops the leftover milliseconds.
        var due = now.AddSeconds(60 - now.Second).AddMinutes(now.Second > 40 ? 1 : 0);
        var schedule = await app.Client.PostAsJsonAsync($"api/report-templates/{templateId}/schedules", new
        {
            templateId, name = "Morning devices", description = "Daily device list", parameterSetId = (Guid?)null, parameterValues = Array.Empty<object>(),
            frequency = new { frequency = "Daily", timeOfDay = due.ToString("HH:mm:00") },
            recipient = new { emailAddresses = new[] { "ops@example.test" }, users = new[] { 1 } },
            startDate = (DateTime?)null, fileFormat = "Csv",
        });
        Assert.Equal(HttpStatusCode.Created, schedule.StatusCode);
        var scheduleId = Guid.Parse(((string?)await RunningApp.Json(schedule))!);

        var sql = """select count(*) from dotnet."Reports" where "ScheduleId" = $1 and "DeliveryStatus" = $2""";
        // Waits for the occurrence to be generated and delivered, checking once a second for up to
        // about three minutes.
        for (var i = 0; i < 180 && await app.Scalar<long>(sql, scheduleId, Sent) == 0; i++) await Task.Delay(1000);
        // Exactly one report shows that the due occurrence was generated and sent once, not once
        // per pull.
        Assert.Equal(1L, await app.Scalar<long>(sql, scheduleId, Sent));

        // Each mail is written as one JSON file into the directory named after the data file plus
        // ".mail". Single also asserts that only one mail was sent in this run.
        var mail = JsonNode.Parse(await File.ReadAllTextAsync(Directory.GetFiles($"{app.DataFile}.mail").Single()))!;
        Assert.Equal("Morning devices", (string?)mail["Subject"]);
        Assert.Contains("ops@example.test", (string?)mail["To"]);
        // The user id in the recipients is expanded into that user's quoted display name and
        // address in the To header.
        Assert.Contains("\"Anna Admin (admin)\" <admin@example.test>", (string?)mail["To"]);
        Assert.Contains("Daily device list", (string?)mail["Content"]);
        // The attachment is the generated CSV, base64-encoded in the mail file.
        Assert.Contains("Workstation 1", Encoding.UTF8.GetString(Convert.FromBase64String((string)mail["Attachments"]![0]!["Content"]!)));
    }

    [Fact]
    public async Task SearchFindsAPredefinedTemplateByItsNameAndNotAnUnrelatedOne()
    {
        var templateId = await AgentInformationTemplateId();
        var name = await app.Scalar<string>("""select "Name" from dotnet."ReportTemplates" where "Id" = $1""", templateId);
        var unrelatedId = await app.Scalar<Guid>("""select "Id" from dotnet."ReportTemplates" where "Url" = 'ClosedTicketsByDays'""");
        // Scalar returns Guid.Empty when no row matches. Without this check, DoesNotContain would
        // pass without testing anything.
        Assert.NotEqual(Guid.Empty, unrelatedId);

        // The name is escaped because it contains spaces, and pageSize 100 keeps the match on the
        // first page.
        var found = await RunningApp.Json(await app.Client.GetAsync($"api/report-search?phrase={Uri.EscapeDataString(name!)}&pageSize=100"));
        var ids = found["items"]!.AsArray().Select(i => Guid.Parse((string)i!["template"]!["id"]!)).ToList();
        Assert.Contains(templateId, ids);
        Assert.DoesNotContain(unrelatedId, ids);
    }

    /// <summary>The predefined template whose layout reads the devices view, once the seed has written it.</summary>
    private async Task<Guid> AgentInformationTemplateId()
    {
        // Scalar returns Guid.Empty until the seed writes the row. The loop tries up to 120 times,
        // every 500 ms (about a minute), and then returns whatever the last query gives.
        var sql = """select "Id" from dotnet."ReportTemplates" where "Url" = 'DevicesAgentInformationAndInventoryData'""";
        for (var i = 0; i < 120 && await app.Scalar<Guid>(sql) == Guid.Empty; i++) await Task.Delay(500);
        return await app.Scalar<Guid>(sql);
    }
}
