/*
 * Drives the started Helpdesk service over HTTP with signed-in clients for the admin and for the
 * user "eve". Every call goes through Send, statically imported from RestApiTests, with the
 * expected status code. All tests share the StartedService fixture of the "service" collection and
 * its database, so each test makes its own categories to keep its rules apart. Results the service
 * produces in the background, such as automatic assignment and running metrics, are polled every
 * half second for up to 60 tries, about 30 seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;
using static Tallarel.nVision.Web.Tests.Helpdesk.RestApiTests;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk REST API's rules at the started service: approval paths, assignment rules and
    /// ticket visibility, custom field forms, absences and service level agreements.
    /// </summary>
    [Collection("service")]
    public class RestApiRulesTests
    {
        private readonly StartedService _service;

        public RestApiRulesTests(StartedService service)
        {
            _service = service;
            // Stops each test at once if the shared service failed to start.
            Assert.True(service.Started);
        }

        [Fact]
        public async Task Approval_AnEmptySeatIsRemoved_TheApproverOnThePathAcceptsTheTicket_AUserWithoutAPositionCannotDecide()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var id = await NewTicket(admin, "Laptop for the new hire", _service.DefaultCategory);
                // Path type All with two positions: the admin at order 0 and a seat with no user
                // at order 1.
                await Send(admin, HttpMethod.Post, $"tickets/{id}/approval-path", new JObject
                {
                    ["approvalPathType"] = "All",
                    ["positions"] = new JArray(new JObject { ["mode"] = "UserIsSet", ["userId"] = _service.UserId("admin") }, new JObject { ["mode"] = "UserToSet" }),
                }, HttpStatusCode.NoContent);
                // Removes order 1, the empty seat, leaving the admin as the only approver.
                await Send(admin, HttpMethod.Delete, $"tickets/{id}/approval-path/approver/1", expected: HttpStatusCode.NoContent);
                // The bulk PUT on tickets changes the status of every listed id.
                await Send(admin, HttpMethod.Put, "tickets", new JObject { ["ids"] = new JArray(id), ["status"] = "InApproval" }, HttpStatusCode.NoContent);

                var decision = new JObject { ["accept"] = true, ["content"] = "Approved" };
                // A user who is not on the path gets 404 rather than a decision.
                await Send(eve, HttpMethod.Put, $"tickets/{id}/approval-path/decision", decision, HttpStatusCode.NotFound);
                await Send(admin, HttpMethod.Put, $"tickets/{id}/approval-path/decision", decision, HttpStatusCode.NoContent);

                var path = await Send(admin, HttpMethod.Get, $"tickets/{id}/approval-path");
                // Single also proves the empty seat is gone.
                Assert.Equal("Accepted", (string)path["positions"].Single()["result"]);
                Assert.Equal("Accepted", (string)path["decisionResult"]);
            }
        }

        [Fact]
        public async Task Approval_TheLastApproverMovedFirst_ShiftsTheOthersAndIsATicketEvent_AnOrderPastTheEndIsRefused()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var id = await TicketWithThreeApprovers(admin, "Monitor for the new hire");

                // Moves carl from order 2 to 0; the assertion expects admin and eve to shift from
                // 0 and 1 to 1 and 2.
                await Send(admin, HttpMethod.Put, $"tickets/{id}/approval-path/approver/2/swap", new JObject { ["newPositionOrder"] = 0 }, HttpStatusCode.NoContent);

                Assert.Equal(new[] { "0 carl", "1 admin", "2 eve" }, await Approvers(admin, id));
                // Read as the requester, so the change must be visible in the ticket's events to
                // that user as well.
                var events = await Send(eve, HttpMethod.Get, $"ticket-events?offset=0&limit=50&filter.ticketId={id}");
                Assert.Contains("TicketApproverOrderChanged", events["items"].Select(e => (string)e["type"]));
                // With three positions the last valid order is 2, so 3 is refused.
                await Send(admin, HttpMethod.Put, $"tickets/{id}/approval-path/approver/2/swap", new JObject { ["newPositionOrder"] = 3 }, HttpStatusCode.BadRequest);
            }
        }

        [Fact]
        public async Task Approval_TheFirstApproverRemoved_TheOthersMoveUpByOne()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var id = await TicketWithThreeApprovers(admin, "Keyboard for the new hire");

                // Removing admin at order 0 should renumber eve from 1 to 0 and carl from 2 to 1.
                await Send(admin, HttpMethod.Delete, $"tickets/{id}/approval-path/approver/0", expected: HttpStatusCode.NoContent);

                Assert.Equal(new[] { "0 eve", "1 carl" }, await Approvers(admin, id));
            }
        }

        [Fact]
        public async Task TicketAssignments_ARuleForSelectedCategoriesAssignsTheirNewTickets_ARuleForAllCategoriesTakesNone()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                var category = await NewCategory(admin, "Docking stations");
                var rule = new JObject
                {
                    ["isActive"] = true,
                    ["quantifier"] = "All",
                    ["userId"] = _service.UserId("admin"),
                    ["conditions"] = new JArray(new JObject { ["type"] = "Category", ["arguments"] = new JArray(category) }),
                };
                // The same rule with quantifier All is refused; the following line switches it to
                // Selected, which the service accepts.
                await Send(admin, HttpMethod.Post, "ticket-assignments", rule, HttpStatusCode.BadRequest);
                rule["quantifier"] = "Selected";
                var id = (string)(await Send(admin, HttpMethod.Post, "ticket-assignments", rule, HttpStatusCode.Created))["id"];

                var read = await Send(admin, HttpMethod.Get, "ticket-assignments/" + id);
                Assert.Equal("admin", (string)read["user"]["userName"]);
                Assert.Equal("Docking stations", (string)read["conditions"].Single()["arguments"].Single()["name"]);

                // Assignment happens in the background, so the ticket's Assignee_Id column is
                // polled in the database.
                var ticket = await NewTicket(admin, "Dock flickers", category);
                object assignee = DBNull.Value;
                // Up to 60 tries with a 500 ms wait after each, stopping once the column is not
                // DBNull.
                for (var i = 0; i < 60 && assignee is DBNull; i++, await Task.Delay(500))
                {
                    assignee = _service.Scalar($"select \"Assignee_Id\" from helpdesk.\"Tickets\" where \"Id\" = '{ticket}'");
                }

                // If the column is still DBNull after the last try, Convert.ToInt32 throws and the
                // test fails there.
                Assert.Equal(_service.UserId("admin"), Convert.ToInt32(assignee));

                // One rule a user: the next test's rule for the admin may be added once this one is gone.
                await Send(admin, HttpMethod.Delete, "ticket-assignments/" + id, expected: HttpStatusCode.NoContent);
                // A GET after the delete must find nothing.
                await Send(admin, HttpMethod.Get, "ticket-assignments/" + id, expected: HttpStatusCode.NotFound);
            }
        }

        [Fact]
        public async Task TicketVisibility_TheDefaultOfAFreshDatabaseIsRead_SpecifiedNeedsConditions_EndUsersAreRefused()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // Reads the default visibility as the fresh database holds it.
                var standard = await Send(admin, HttpMethod.Get, "ticket-visibility/default");
                Assert.Equal("Specified", (string)standard["mode"]);
                Assert.Equal("Or", (string)standard["settings"]["quantifier"]);

                // Specified with an empty condition list is refused.
                await Send(admin, HttpMethod.Put, "ticket-visibility/default", new JObject { ["mode"] = "Specified", ["conditions"] = new JArray() }, HttpStatusCode.BadRequest);
                // An end user may not read the default visibility.
                await Send(eve, HttpMethod.Get, "ticket-visibility/default", expected: HttpStatusCode.Forbidden);
                var check = new JObject { ["categoryId"] = _service.DefaultCategory, ["requesterId"] = _service.UserId("eve") };
                // The validator answers whether this category and requester pair passes the
                // visibility conditions.
                Assert.True((bool)(await Send(admin, HttpMethod.Post, "ticket-visibility/conditions-validator", check))["result"]);
            }
        }

        [Fact]
        public async Task CustomFields_AFormOfItsCategoryRequiresTheField_TheTicketKeepsTheValue_InternalFieldsAreStaffOnly()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                // A Public field, which end users can see.
                var field = (string)(await Send(admin, HttpMethod.Post, "custom-fields/fields", new JObject
                {
                    ["type"] = "Text", ["visibility"] = "Public", ["name"] = "Asset tag",
                }))["id"];
                // An Internal field, which the form shows to staff only.
                var cost = (string)(await Send(admin, HttpMethod.Post, "custom-fields/fields", new JObject
                {
                    ["type"] = "Text", ["visibility"] = "Internal", ["name"] = "Cost centre",
                }))["id"];
                var category = await NewCategory(admin, "Desk phones");
                var form = await Send(admin, HttpMethod.Post, "custom-fields/forms", new JObject
                {
                    ["name"] = "Phone form", ["categoriesIds"] = new JArray(category), ["showDescription"] = true,
                    ["customFields"] = new JArray(
                        new JObject { ["type"] = "Text", ["customFieldId"] = field, ["required"] = true },
                        new JObject { ["type"] = "Text", ["customFieldId"] = cost, ["required"] = false }),
                });
                // Staff see both fields, in the form's order.
                Assert.Equal(new[] { "Asset tag", "Cost centre" }, form["customFields"].Select(f => (string)f["name"]));
                // The end user's view of the same form lists only the public field.
                Assert.Equal("Asset tag", (string)(await Send(eve, HttpMethod.Get, "custom-fields/forms/" + form["id"]))["customFields"].Single()["name"]);

                var ticket = new JObject { ["subject"] = "Phone dead", ["description"] = "Battery", ["categoryId"] = category, ["requesterId"] = _service.UserId("eve") };
                // Refused while the required field has no value.
                await Send(admin, HttpMethod.Post, "tickets", ticket, HttpStatusCode.BadRequest);
                ticket["customFields"] = new JObject { ["fields"] = new JArray(new JObject { ["type"] = "Text", ["customFieldId"] = field, ["value"] = "AT-42" }) };
                var added = await Send(admin, HttpMethod.Post, "tickets", ticket, HttpStatusCode.Created);
                Assert.Equal("AT-42", (string)added["customFields"]["fields"].Single(f => (string)f["customFieldId"] == field)["value"]);
                // The usage endpoint counts the one open ticket that holds a value for the field.
                Assert.Equal(1, (int)(await Send(admin, HttpMethod.Get, $"custom-fields/fields/{field}/usage"))["unclosedTickets"]);
            }
        }

        [Fact]
        public async Task Absences_APlannedAbsenceIsChanged_CannotBeFinishedBeforeItStarts_AndIsRemoved()
        {
            using (var admin = _service.Client(_service.SignIn()))
            {
                // Starts 30 days ahead and ends 35 days ahead, so the absence is planned and has
                // not begun.
                var absence = new JObject
                {
                    ["absentUserId"] = _service.UserId("admin"), ["replacementUserId"] = _service.UserId("eve"), ["color"] = "#ff0000",
                    ["startDate"] = DateTime.UtcNow.AddDays(30), ["endDate"] = DateTime.UtcNow.AddDays(35),
                };
                // With eve as the replacement the service refuses the absence; with the absent
                // user as their own replacement, as on the following lines, it is accepted.
                await Send(admin, HttpMethod.Post, "absences", absence, HttpStatusCode.BadRequest);
                absence["replacementUserId"] = _service.UserId("admin");
                var id = (string)(await Send(admin, HttpMethod.Post, "absences", absence, HttpStatusCode.Created))["id"];

                // The body carries only the colour, and the GET that follows must show the new
                // value.
                await Send(admin, HttpMethod.Put, "absences/" + id, new JObject { ["color"] = "#00ff00" }, HttpStatusCode.NoContent);
                Assert.Equal("#00ff00", (string)(await Send(admin, HttpMethod.Get, "absences/" + id))["color"]);
                // Finishing an absence that has not started is refused.
                await Send(admin, HttpMethod.Post, $"absences/{id}/finish", expected: HttpStatusCode.BadRequest);
                await Send(admin, HttpMethod.Delete, "absences/" + id, expected: HttpStatusCode.NoContent);
                await Send(admin, HttpMethod.Get, "absences/" + id, expected: HttpStatusCode.NotFound);
            }
        }

        [Fact]
        public async Task ServiceLevelAgreements_AMetricOfACategoryRunsOnItsNewTicket_ANamelessAgreementIsRefused()
        {
            using (var admin = _service.Client(_service.SignIn()))
            using (var eve = _service.Client(_service.SignIn("eve")))
            {
                var category = await NewCategory(admin, "Database servers");
                // A limit of 60 on first response, matched by category; the check at the end reads
                // this limit as minutes.
                var metric = new JObject
                {
                    ["timeLimit"] = 60, ["timeResolveType"] = "FirstRespond",
                    ["conditions"] = new JArray(new JObject { ["type"] = "TicketCategory", ["operator"] = "IsEqual", ["argument"] = new JArray(category) }),
                };
                // An empty name is refused.
                await Send(admin, HttpMethod.Post, "sla", new JObject { ["name"] = "", ["metric"] = metric }, HttpStatusCode.BadRequest);
                await Send(admin, HttpMethod.Post, "sla", new JObject { ["name"] = "Servers first", ["metric"] = metric }, HttpStatusCode.Created);

                var ticket = await NewTicket(admin, "Database server down", category);
                var metrics = new JArray();
                // Same polling as above, read as the requester, until the ticket has any metric.
                for (var i = 0; i < 60 && metrics.Count == 0; i++, await Task.Delay(500))
                {
                    metrics = (JArray)(await Send(eve, HttpMethod.Get, $"tickets/{ticket}/metrics"))["items"];
                }

                // Expects one item holding one running metric.
                var running = metrics.Single()["group"].Single();
                Assert.Equal("Servers first", (string)running["metric"]["name"]);
                // InRange is inclusive, so the gap from start to overrun must be between 59 and 60
                // minutes.
                Assert.InRange(((DateTime)running["metricOverRunDate"] - (DateTime)running["startDate"]).TotalMinutes, 59, 60);
            }
        }

        /// <summary>
        /// A ticket for "eve" in a new category whose approval template names "admin", "eve" and
        /// "carl", a user nVision tells the service of as it does of a new one; its id.
        /// </summary>
        private async Task<string> TicketWithThreeApprovers(HttpClient admin, string subject)
        {
            // The data file's text is kept so the finally block can always write it back, even if
            // the notification fails.
            var original = File.ReadAllText(_service.DataFile);
            try
            {
                var data = JObject.Parse(original);
                // The data file's list of users for the GetUsers call.
                var users = (JArray)data["courier"]["IUserRemoteModule.GetUsers"];
                // Cloning the first user gives carl every field a user entry has; only id,
                // userName and email are then changed.
                var carl = (JObject)users[0].DeepClone();
                carl["id"] = 4;
                carl["userName"] = "carl";
                carl["email"] = "carl@example.test";
                users.Add(carl);
                File.WriteAllText(_service.DataFile, data.ToString());
                // Posting [4] reports user 4 as changed while the file still lists carl.
                using (var nVision = new HttpClient())
                    Assert.True((await nVision.PostAsync(_service.NVisionAddress + "courier/Tallarel.Helpdesk.CourierApi.Modules.IUserChangeNotificationsModule.NotifyUserChanged", new StringContent("[4]"))).IsSuccessStatusCode);
            }
            finally
            {
                // Restores the file for the other tests that share it.
                File.WriteAllText(_service.DataFile, original);
            }

            var category = await NewCategory(admin, subject);
            // The template's positions take the order of the list: admin 0, eve 1, carl 2. A
            // ticket in its category gets this path.
            await Send(admin, HttpMethod.Post, "approval-templates", new JObject
            {
                ["type"] = "All", ["name"] = subject, ["categories"] = new JArray(category),
                ["positions"] = new JArray(new[] { "admin", "eve", "carl" }.Select(u => new JObject { ["mode"] = "UserIsSet", ["value"] = _service.UserId(u) })),
            }, HttpStatusCode.Created);
            return await NewTicket(admin, subject, category);
        }

        /// <summary>The ticket's approval path: "order userName" of each position.</summary>
        private static async Task<string[]> Approvers(HttpClient admin, string ticket) =>
            (await Send(admin, HttpMethod.Get, $"tickets/{ticket}/approval-path"))["positions"].Select(p => $"{p["order"]} {p["user"]["userName"]}").ToArray();

        /// <summary>
        /// Creates a category with the given name and returns the id from the 201 response.
        /// </summary>
        private static async Task<string> NewCategory(HttpClient admin, string name) =>
            (string)(await Send(admin, HttpMethod.Post, "categories", new JObject { ["name"] = name }, HttpStatusCode.Created))["id"];

        /// <summary>A ticket opened by the agent for "eve" in the category; its id.</summary>
        private async Task<string> NewTicket(HttpClient agent, string subject, string category) =>
            (string)(await Send(agent, HttpMethod.Post, "tickets", new JObject
            {
                ["subject"] = subject, ["description"] = subject, ["categoryId"] = category, ["requesterId"] = _service.UserId("eve"),
            }, HttpStatusCode.Created))["id"];
    }
}
